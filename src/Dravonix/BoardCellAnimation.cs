/*
 * Decides whether a board cell plays a selection animation: cells of the empty, iron, adobe or
 * drop-bottom types, or in the freeze or locked states, get none.
 */
namespace Dravonix
{
	public class BoardCellAnimation
	{
		private const CellType NoSelectAnimationType = CellType.CELL_TYPE_EMPTY |
													   CellType.CELL_TYPE_IRON |
													   CellType.CELL_TYPE_ADOBE |
													   CellType.CELL_TYPE_DROP_BOTTOM;
		private static readonly CellState[] NoSelectAnimationState = new CellState[]
		{ CellState.CELL_STATE_FREEZE, CellState.CELL_STATE_LOCKED };

		static public bool HasSelectAnimation(DataCell cell)
		{
			return !cell.AcceptType(NoSelectAnimationType)
				&& !cell.AcceptState(NoSelectAnimationState);
		}
	}
}
