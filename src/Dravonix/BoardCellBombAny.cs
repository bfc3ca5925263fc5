/*
 * Handles the bomb-any cell: it picks a colour for it near a position and decides what a swap
 * involving it removes. FindNearbyColor draws a random six-colour type from the four orthogonal
 * neighbours, then from the whole board, and last from any of the six colours. GetRemoveTypeOnSwap
 * turns the bomb-any's partner into the type to remove. IsSwapableBombAnyPair accepts a pair just
 * when that type is not NULL.
 */
namespace Dravonix
{
	public class BoardCellBombAny
	{
		static public bool IsBombAnyCell(DataCell cell)
		{
			return cell.type == CellType.CELL_TYPE_BOMB_ANY;
		}
		
		static public CellType FindNearbyColor(IRandomGenerator random, DataCellPos pos, DataBoard board)
		{
			CellType type = SelectRandomColor(random, GetNeighbor(pos, board), board);
			if (type != CellType.CELL_TYPE_NULL)
			{
				return type;
			}
			type = SelectRandomColor(random, DataCellPosSet.All, board);
			// Used when no colour cell is on the board, so the result is never NULL.
			return type != CellType.CELL_TYPE_NULL ? type : BoardColorCells.GetRandom6Color(random);
		}
		
		static public bool IsSwapableBombAnyPair(DataCell cell0, DataCell cell1)
		{
			return GetRemoveTypeOnSwap(cell0, cell1) != CellType.CELL_TYPE_NULL;
		}
		
		static public DataCell GetSwapExpolsionSource(DataCell cell0, DataCell cell1)
		{
			// Only cell0 is tested; when it is not bomb-any, cell1 is returned without a check.
			if (IsBombAnyCell(cell0))
			{
				return cell0;
			}
			return cell1;
		}
		
		static public CellType GetRemoveTypeOnSwap(DataCell cell0, DataCell cell1)
		{
			// The cell swapped with the bomb-any decides the result. When both cells are bomb-any,
			// cell1 is the partner and yields CELL_TYPE_ANY_6_COLOR.
			DataCell bombAndOtherCell;
			if (IsBombAnyCell(cell0))
			{
				bombAndOtherCell = cell1;
			}
			else if (IsBombAnyCell(cell1))
			{
				bombAndOtherCell = cell0;
			}
			else
			{
				return CellType.CELL_TYPE_NULL;
			}
			
			// A fixed partner gives NULL whatever its type, so the pair cannot be swapped.
			if (bombAndOtherCell.IsFixed())
			{
				return CellType.CELL_TYPE_NULL;
			}
			if (BoardColorCells.IsIn6Color(bombAndOtherCell))
			{
				return bombAndOtherCell.type;
			}
			else if (BoardColorCells.IsAttackWildcardCell(bombAndOtherCell))
			{
				return CellType.CELL_TYPE_ANY_5_COLOR;
			}
			else if (IsBombAnyCell(bombAndOtherCell))
			{
				return CellType.CELL_TYPE_ANY_6_COLOR;
			}
			else
			{
				return CellType.CELL_TYPE_NULL;
			}
		}
		
		static private DataCellPosSet GetNeighbor(DataCellPos pos, DataBoard board)
		{
			DataCellPosSet result = new DataCellPosSet();
			result = AddIfInBoard(result, board, pos.Row + 1, pos.Col);
			result = AddIfInBoard(result, board, pos.Row - 1, pos.Col);
			result = AddIfInBoard(result, board, pos.Row, pos.Col + 1);
			result = AddIfInBoard(result, board, pos.Row, pos.Col - 1);
			return result;
		}

		static private DataCellPosSet AddIfInBoard(DataCellPosSet posSet, DataBoard board, int row, int col)
		{
			if (row >= 0 && row < board.RowCount && col >= 0 && col < board.ColCount)
			{
				return posSet.Add(row, col);
			}
			return posSet;
		}

		static private CellType SelectRandomColor(IRandomGenerator random, DataCellPosSet range, DataBoard board)
		{
			// Only cells whose type is one of the six colours count, and they count in any state.
			DataCellPosSet result = board.Filter(range, CellType.CELL_TYPE_ANY_6_COLOR, CellState.CELL_STATE_ANY);
			if (result.Count > 0)
			{
				// The index chooses one of the filtered positions. The set is copied into a
				// temporary list so that it can be indexed.
				int index = random.RandomIntRange(0, result.Count);
				using (var list = TempList<DataCellPos>.Alloc())
				{
					result.GetCells(list);
					DataCell cell = board.GetCell(list[index]);
					return cell.type;
				}
			}
			return CellType.CELL_TYPE_NULL;
		}
	}
}
