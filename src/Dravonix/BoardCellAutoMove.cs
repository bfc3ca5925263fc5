/*
 * Moves cells whose state names a direction (left, down, right or up) one step, by swapping each
 * with its neighbour on the board. CalculateMove first skips the cells above an empty cell in
 * their column and checks every other cell's state. It then performs the swaps on the board and
 * appends each swapped pair to the caller's list. Directional cells whose target lies off the
 * board go into removePos instead of being moved. HasAutoMove only reports whether any cell has a
 * directional state.
 */
using System.Collections.Generic;

namespace Dravonix
{
	public class BoardCellAutoMove
	{
		static public bool HasAutoMove(DataBoard board)
		{
			foreach (DataCellPos pos in DataCellPosSet.All)
			{
				if (IsAutoMove(board.GetCell(pos)))
				{
					return true;
				}
			}
			return false;
		}

		static public void CalculateMove(DataBoard board, List<DataCellPosPair> swapList, out DataCellPosSet removePos)
		{
			DataSimpleDictionary<CellState, DataCellPosSet> move = new DataSimpleDictionary<CellState, DataCellPosSet>(CellStateEqualityComparer.Instance)
			{
				{ CellState.CELL_STATE_MOVE_LEFT, new DataCellPosSet() },
				{ CellState.CELL_STATE_MOVE_DOWN, new DataCellPosSet() },
				{ CellState.CELL_STATE_MOVE_RIGHT, new DataCellPosSet() },
				{ CellState.CELL_STATE_MOVE_UP, new DataCellPosSet() },
			};
			DataCellPosSet droping = GetDroping(board);
			removePos = new DataCellPosSet();
			foreach (DataCellPos pos in DataCellPosSet.All.Except(droping))
			{
				CheckAutoMovePos(board, pos, ref move, ref removePos);
			}
			// Swaps start only after every position has been checked, so the swaps cannot change
			// which cells were chosen.
			GetSwap(board, move, swapList);
		}

		static private bool IsAutoMove(DataCell cell)
		{
			return cell.state == CellState.CELL_STATE_MOVE_LEFT
				|| cell.state == CellState.CELL_STATE_MOVE_DOWN
				|| cell.state == CellState.CELL_STATE_MOVE_RIGHT
				|| cell.state == CellState.CELL_STATE_MOVE_UP;
		}

		static private DataCellPosSet GetDroping(DataBoard board)
		{
			DataCellPosSet result = new DataCellPosSet();
			// The fixed size of DataCellPos is used here rather than read from the board.
			for (int col = 0; col < DataCellPos.COL_COUNT; col++)
			{
				// In each column, scanning up from row 0, every cell after the first empty one is
				// added, but the empty cell itself is not. Example: with an empty cell at row 2,
				// rows 3 up to ROW_COUNT - 1 are added.
				bool isAdd = false;
				for (int row = 0; row < DataCellPos.ROW_COUNT; row++)
				{
					DataCellPos pos = new DataCellPos(row, col);
					if (isAdd)
					{
						result = result.Add(pos);
					}
					else if (board.GetCell(pos).type == CellType.CELL_TYPE_EMPTY)
					{
						isAdd = true;
					}
				}
			}
			return result;
		}

		static private void GetSwap(DataBoard board, DataSimpleDictionary<CellState, DataCellPosSet> move, List<DataCellPosPair> swapList)
		{
			foreach (var moveLists in move)
			{
				foreach (DataCellPos move_pos in moveLists.Value)
				{
					DataCell move_cell = board.GetCell(move_pos);
					// The target is read again from the board because earlier swaps in this loop
					// have already changed it.
					DataCellPos specialMovePos = GetSpecialMovePos(move_pos, move_cell.state);
					DataCell special_move_cell = board.GetCell(specialMovePos);
					if (special_move_cell.IsFixed() || special_move_cell.IsCookType())
					{
						continue;
					}
					swapList.Add(new DataCellPosPair(move_pos.Row, move_pos.Col, specialMovePos.Row, specialMovePos.Col));
					board.SwapCells(move_pos, specialMovePos);
				}
			}
		}

		/// <summary>
		/// Row + 1 is up and Row - 1 is down, which matches CheckAutoMovePos treating lower rows as
		/// below. Any non-directional state returns pos unchanged.
		/// </summary>
		static private DataCellPos GetSpecialMovePos(DataCellPos pos, CellState state)
		{
			switch (state)
			{
			case CellState.CELL_STATE_MOVE_UP:
				return new DataCellPos(pos.Row + 1, pos.Col);
			case CellState.CELL_STATE_MOVE_DOWN:
				return new DataCellPos(pos.Row - 1, pos.Col);
			case CellState.CELL_STATE_MOVE_LEFT:
				return new DataCellPos(pos.Row, pos.Col - 1);
			case CellState.CELL_STATE_MOVE_RIGHT:
				return new DataCellPos(pos.Row, pos.Col + 1);
			default:
				return pos;
			}
		}

		static private void CheckAutoMovePos(DataBoard board, DataCellPos pos, ref DataSimpleDictionary<CellState, DataCellPosSet> sets, ref DataCellPosSet removePos)
		{
			DataCell cell = board.GetCell(pos);
			switch (cell.state)
			{
			case CellState.CELL_STATE_MOVE_UP:
			case CellState.CELL_STATE_MOVE_DOWN:
			case CellState.CELL_STATE_MOVE_LEFT:
			case CellState.CELL_STATE_MOVE_RIGHT:
				DataCellPos specialPos = GetSpecialMovePos(pos, cell.state);
				// Any empty cell below, in the same column, ends the check: the cell is neither
				// moved nor put in removePos.
				for (int row = cell.row - 1; row >= 0; row--)
				{
					DataCell below_sibling_cell = board.GetCell(row, pos.Col);
					if (below_sibling_cell.AcceptType(CellType.CELL_TYPE_EMPTY))
					{
						return;
					}
				}
				// A target outside the board puts the cell in removePos rather than in a direction
				// set.
				if (specialPos.IsValid)
				{
					DataCell special_cell = board.GetCell(specialPos);
					// A fixed or cook-type target blocks the move, and the cell stays where it is.
					if (!special_cell.IsFixed() && !special_cell.IsCookType())
					{
						sets[cell.state] = sets[cell.state].Add(pos);
					}
				}
				else
				{
					removePos = removePos.Add(pos);
				}
				break;
			}
		}
	}
}
