/*
 * Finds matchable runs of cells on a board and uses them to judge swaps, pick a hinted move and
 * classify matches. Every scan goes through FindRemoveableTuples, which walks chosen rows and
 * columns with ScanMatchable and passes each run of three or more cells to a callback. The
 * callback returns false to stop the scan. CheckSwapable and FindBestMove build an OverrideBoard
 * holding two positions, each given the other's type, and scan it instead of changing the board.
 * GetStyleRemove groups found runs into five, four and cross matches, and CalculateStyleRemovePos
 * then picks a position for the five and four kinds.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dravonix
{
	public class BoardScanner
	{
		/// <summary>
		/// Caps how many swappable pairs FindBestMove scores.
		/// </summary>
		private const float MAX_SCAN_REMOVE_TUPLES = 20f;

		public delegate float CalcWeight(CellType type);

		/// <summary>
		/// isRowMajor says whether major is a row, with minor indexing columns, or a column. The
		/// run covers minor indexes from minorMin up to, but not including, minorMax. Returning
		/// false ends the scan.
		/// </summary>
		private delegate bool FindRemoveableTuplesCallback(bool isRowMajor, int major, int minorMin, int minorMax);

		public static bool CheckBoardRemovable(DataBoard board)
		{
			bool removable = false;

			var ob = new OverrideBoard { board = board, row1 = -1, col1 = -1, row2 = -1, col2 = -1 };
			// The callback records the first run and returns false, so the scan ends there.
			FindRemoveableTuples(ref ob, (isRowMajor, major, minorMin, minorMax) =>
			{
				removable = true;
				return false;
			},
			0, board.RowCount, 0, board.ColCount
			);

			return removable;
		}

		public static void GetAllJoinedTuple(DataBoard board, List<DataCellPosSet> oJoin)
		{
			var ob = new OverrideBoard { board = board, row1 = -1, col1 = -1, row2 = -1, col2 = -1 };
			GetAllJoinedTuple(board, ref ob, oJoin);
		}

		public static void GetAllJoinedTuple(DataBoard board, ref OverrideBoard ob, List<DataCellPosSet> oJoin)
		{
			oJoin.Clear();
			// Each run becomes one set. Returning true keeps the scan going, so every run in all
			// rows and then all columns is collected. A cell inside both a horizontal and a
			// vertical run appears in two sets.
			FindRemoveableTuples(ref ob, (isRowMajor, major, minorMin, minorMax) =>
			{
				DataCellPosSet pos = DataCellPosSet.Empty;
				if (isRowMajor)
				{
					for (int col = minorMin; col < minorMax; col++)
					{
						pos = pos.Add(major, col);
					}
				}
				else
				{
					for (int row = minorMin; row < minorMax; row++)
					{
						pos = pos.Add(row, major);
					}
				}
				oJoin.Add(pos);
				return true;
			},
			0, board.RowCount, 0, board.ColCount
			);
		}

		public static BoardSwapState CheckSwapable(DataBoard board, int row1, int col1, int row2, int col2)
		{
			if (!new DataCellPos(row1, col1).IsValid || !new DataCellPos(row2, col2).IsValid)
			{
				return BoardSwapState.InvalidMove;
			}

			DataCell cell1 = board.GetCell(row1, col1);
			DataCell cell2 = board.GetCell(row2, col2);

			// A bomb-any pair is accepted before the adjacency test, so it passes even when the
			// two cells are not neighbours.
			if (BoardCellBombAny.IsSwapableBombAnyPair(cell1, cell2))
			{
				return BoardSwapState.Swapable;
			}

			int rowDiff = System.Math.Abs(cell1.row - cell2.row);
			int colDiff = System.Math.Abs(cell1.col - cell2.col);

			// Only orthogonal neighbours pass: one difference must be 1 and the other 0. Example:
			// (2,3) and (3,4) give 1 and 1, so they are rejected.
			if (((rowDiff != 1 || colDiff != 0) && (rowDiff != 0 || colDiff != 1)))
			{
				return BoardSwapState.InvalidMove;
			}

			if (cell1.IsFixed())
			{
				return BoardSwapState.FixLeft;
			}

			if (cell2.IsFixed())
			{
				return BoardSwapState.FixRight;
			}

			// type1 takes the second cell's type and type2 the first's, which are the types each
			// position would hold after the swap.
			var ob = new OverrideBoard
			{
				board = board,
				row1 = row1,
				col1 = col1,
				row2 = row2,
				col2 = col2,
				type1 = board.GetCell(row2, col2).type,
				type2 = board.GetCell(row1, col1).type
			};

			// Only lines through the two cells are scanned. Swapping (2,3) with (3,3) scans rows 2
			// and 3 and column 3; a horizontal swap scans one row and two columns.
			bool removable = CheckBoardRowsRemovable(ref ob, System.Math.Min(row1, row2), System.Math.Max(row1, row2) + 1);

			removable = removable || CheckBoardColsRemovable(ref ob, System.Math.Min(col1, col2), System.Math.Max(col1, col2) + 1);

			if (removable)
			{
				return BoardSwapState.Swapable;
			}

			return BoardSwapState.NotSwapable;
		}

		public static bool NeedReset(DataBoard board)
		{
			// Any stops the lazy enumeration at the first swappable pair, so a reset is reported
			// only when there is none.
			return !GetAllSwapablePlace(board).Any();
		}

		public static CalcWeight MaxAttackDamage(DataFightPlayer player)
		{
			// Sums Atk over the non-null cards whose Type equals the given type;
			// CELL_TYPE_MACTH_ANY_ATTACK counts every non-null card. Example: a red card with Atk
			// 10 and a blue card with Atk 5 give 10 for red and 15 for the match-any type.
			return delegate(CellType type)
			{
				float weight = 0.0f;
				for (int i = 0; i < player.cardList.Count; i++)
				{
					DataFightCard card = player.cardList[i];
					if (card != null)
					{
						if (type == card.Type || type == CellType.CELL_TYPE_MACTH_ANY_ATTACK)
						{
							weight += card.Atk;
						}
					}
				}
				return weight;
			};
		}

		public static bool FindBestMove(DataBoard board, out int row1, out int col1, out int row2, out int col2, CalcWeight weight = null)
		{
			if (weight == null)
			{
				weight = delegate(CellType t)
				{
					return 1f;
				};
			}
			bool foundMove = false;
			int row1Out = 0;
			int col1Out = 0;
			int row2Out = 0;
			int col2Out = 0;
			float maxWeight = 0.0f;
			var ob = new OverrideBoard { board = board };
			int loop = 0;
			using (var removedTuple = TempList<DataCellPosSet>.Alloc())
			{
				foreach (var pair in GetAllSwapablePlace(board))
				{
					foundMove = true;
					// overrideBoard
					ob.row1 = pair.row1;
					ob.col1 = pair.col1;
					ob.row2 = pair.row2;
					ob.col2 = pair.col2;
					ob.type1 = board.GetCell(pair.row2, pair.col2).type;
					ob.type2 = board.GetCell(pair.row1, pair.col1).type;

					// A pair that includes a bomb-any cell is taken at once, without scoring.
					if (ob.type1 == CellType.CELL_TYPE_BOMB_ANY
						|| ob.type2 == CellType.CELL_TYPE_BOMB_ANY)
					{
						row1Out = pair.row1;
						row2Out = pair.row2;
						col1Out = pair.col1;
						col2Out = pair.col2;
						break;
					}

					// GetAllJoinedTuple clears removedTuple first, so the list holds only this
					// pair's runs.
					GetAllJoinedTuple(board, ref ob, removedTuple);

					// A run of three scores 1, a run of four scores 3, and five or more score 9
					// plus 1 per cell beyond five. Example: runs of 3 and 6 give 1 + 10 = 11.
					int totalScore = 0;
					foreach (var tuple in removedTuple)
					{
						if (tuple.Count == 3)
							totalScore++;
						if (tuple.Count == 4)
							totalScore += 3;
						if (tuple.Count >= 5)
							totalScore += 9 + (tuple.Count - 5);
					}

					++loop;

					// Pairs are handled in three phases by count. Up to the first threshold, the
					// best score is kept, and >= lets a later pair with an equal score win. After
					// that and up to MAX_SCAN_REMOVE_TUPLES, the first pair scoring at least the
					// best so far is taken and the scan ends. Past the cap, the scan ends with the
					// pair kept so far.
					if (loop <= 7.3575892f)
					{
						if (totalScore >= maxWeight)
						{
							row1Out = pair.row1;
							row2Out = pair.row2;
							col1Out = pair.col1;
							col2Out = pair.col2;
							maxWeight = totalScore;
						}
					}
					else if (loop <= MAX_SCAN_REMOVE_TUPLES)
					{
						// start first valid pair
						if (totalScore >= maxWeight)
						{
							row1Out = pair.row1;
							row2Out = pair.row2;
							col1Out = pair.col1;
							col2Out = pair.col2;
							break;
						}
					}
					else
					{
						break;
					}
				}
			}

			row1 = row1Out;
			row2 = row2Out;
			col1 = col1Out;
			col2 = col2Out;

			return foundMove;
		}

		private struct PositionPair
		{
			public int row1;
			public int col1;
			public int row2;
			public int col2;
		}

		static private IEnumerable<PositionPair> GetAllSwapablePlace(DataBoard board)
		{
			// Vertical pairs, each cell paired with the next row, are yielded first and horizontal
			// pairs follow. Each adjacent pair comes once, with row1 and col1 at the lower index.
			for (int row = 0; row < (board.RowCount - 1); row++)
			{
				for (int col = 0; col < (board.ColCount); col++)
				{
					int rowDown = row + 1;
					DataCell cell = board.GetCell(row, col);
					DataCell cellDown = board.GetCell(rowDown, col);
					if (cell.IsFixed())
						continue;
					if (!cellDown.IsFixed() &&
						BoardScanner.CheckSwapable(board, row, col, rowDown, col) == BoardSwapState.Swapable)
					{
						yield return new PositionPair { row1 = row, row2 = rowDown, col1 = col, col2 = col };
					}
				}
			}

			for (int row = 0; row < (board.RowCount); row++)
			{
				for (int col = 0; col < (board.ColCount - 1); col++)
				{
					int colRight = col + 1;
					DataCell cell = board.GetCell(row, col);
					DataCell cellRight = board.GetCell(row, colRight);
					if (cell.IsFixed())
						continue;
					if (!cellRight.IsFixed() &&
						BoardScanner.CheckSwapable(board, row, col, row, colRight) == BoardSwapState.Swapable)
					{
						yield return new PositionPair { row1 = row, col1 = col, row2 = row, col2 = colRight };
					}
				}
			}
		}

		private static bool CheckBoardRowsRemovable(ref OverrideBoard board, int min, int max)
		{
			// The callback stops at the first run, so FindRemoveableTuples returns false exactly
			// when a run exists, and the negation makes that true. The column range 0,0 limits the
			// scan to rows min up to max.
			return !FindRemoveableTuples(ref board, (a, b, c, d) =>
			{
				return false;
			},  min, max, 0, 0);
		}

		private static bool CheckBoardColsRemovable(ref OverrideBoard board, int min, int max)
		{
			// Mirrors the row check: the row range is empty, so only columns min up to max are
			// scanned.
			return !FindRemoveableTuples(ref board, (a, b, c, d) =>
			{
				return false;
			}, 0, 0, min, max);
		}

		private static bool FindRemoveableTuples(ref OverrideBoard board, FindRemoveableTuplesCallback callback, int minRow, int maxRow, int minCol, int maxCol)
		{
			// All rows are scanned before any column. The first false from the callback stops
			// everything and is returned; true means the scan finished.
			for (int r = minRow; r < maxRow; ++r)
			{
				if (!ScanMatchable(ref board, true, r, callback))
				{
					return false;
				}
			}

			for (int c = minCol; c < maxCol; ++c)
			{
				if (!ScanMatchable(ref board, false, c, callback))
				{
					return false;
				}
			}

			return true;
		}

		private static bool ScanMatchable(ref OverrideBoard ob, bool useRowOrCol, int rowOrCol, FindRemoveableTuplesCallback callback)
		{
			int total = useRowOrCol ? ob.ColCount : ob.RowCount;
			// start is the first index of the current run, end is one past its last colour or life
			// cell, and startType is that cell's type. Wildcards between end and ix still count,
			// because a run's length is ix - start.
			CellType startType = CellType.CELL_TYPE_NULL;
			int start = 0;
			int end = 0;
			// One extra step past the last cell reads CELL_TYPE_NULL, which falls to default and
			// reports any run that touches the end of the line.
			for (int ix = 0; ix <= total; ++ix)
			{
				CellType type = CellType.CELL_TYPE_NULL;

				if (ix < total)
				{
					type = useRowOrCol ? ob.GetCellType(rowOrCol, ix) : ob.GetCellType(ix, rowOrCol);
				}

				switch (type)
				{
				case CellType.CELL_TYPE_BLUE:
				case CellType.CELL_TYPE_GREEN:
				case CellType.CELL_TYPE_PURPLE:
				case CellType.CELL_TYPE_RED:
				case CellType.CELL_TYPE_YELLOW:

					// A colour opens a run whenever none is open, here or in the end == start
					// branch, and wildcards already passed since start stay in it. Example:
					// wildcard, red, red from index 0 reports cells 0 to 2.
					if (start == ix && end == ix)
					{
						startType = type;
						end = ix + 1;
					}
					else if (end > start)
					{
						if (type == startType)
						{
							end = ix + 1;
						}
						else
						{
							// A different colour closes the run, and len includes any trailing
							// wildcards. The new run starts at end, so those wildcards are shared.
							// Example: red, red, wildcard, blue, with red inside
							// CELL_TYPE_ANY_ATTACK, reports cells 0 to 2, and the blue run then
							// begins at index 2 on the wildcard.
							int len = ix - start;
							if (len > 2 && !callback(useRowOrCol, rowOrCol, start, ix))
							{
								return false;
							}
							start = end;
							startType = type;
							end = ix + 1;
						}
					}
					else if (end == start)
					{
						startType = type;
						end = ix + 1;
					}
					else
					{
						LogMan.Error("Unexpected state");
					}
					break;

				case CellType.CELL_TYPE_MACTH_ANY_ATTACK:

					if (end > start)
					{
						// After a colour outside the CELL_TYPE_ANY_ATTACK bits, a wildcard closes
						// the run at ix and moves start to end, so the wildcard can open the next
						// run. Otherwise it only lengthens the run, because end does not move.
						if ((startType & CellType.CELL_TYPE_ANY_ATTACK) == 0)
						{
							int len = ix - start;
							if (len > 2 && !callback(useRowOrCol, rowOrCol, start, ix))
							{
								return false;
							}
							start = end;
						}
					}
					else if (end != start)
					{
						if (start != ix || end != ix)
						{
							LogMan.Error("Unexpected state");
						}
					}

					break;

				case CellType.CELL_TYPE_LIFE:

					// Life cells chain only with life, and only when each one directly follows the
					// previous life, since end must equal ix. Any other life, including one after
					// a wildcard, closes the previous run and opens a new one of length one.
					if (start < ix && end == ix && startType == CellType.CELL_TYPE_LIFE)
					{
						end = ix + 1;
					}
					else
					{
						// alone life or last life
						int len = ix - start;
						if (len > 2 && !callback(useRowOrCol, rowOrCol, start, ix))
						{
							return false;
						}
						start = ix;
						end = ix + 1;
						startType = CellType.CELL_TYPE_LIFE;
					}
					break;

				default:
					// Any other type ends the run, and both markers restart after it, so that cell
					// never joins a run.
					int tailingLen = ix - start;
					if (tailingLen > 2 && !callback(useRowOrCol, rowOrCol, start, ix))
					{
						return false;
					}
					start = ix + 1;
					end = ix + 1;
					break;
				}
			}

			return true;
		}

		/// <summary>
		/// Turns found runs into style matches. Runs of five or more go first, then fours, and each
		/// is skipped when all its cells are already claimed. Shorter runs only produce a cross
		/// where they meet a run of the other direction. totalRemove collects claimed cells across
		/// the three passes.
		/// </summary>
		public static void GetStyleRemove(DataBoard board, List<DataCellPosSet> removeTuples, List<BoardStyleRemove> outStyleRemove)
		{
			outStyleRemove.Clear();

			using (var rows_tupleIndex = TupleRemoveIndexMap.Alloc(board))
			using (var cols_tupleIndex = TupleRemoveIndexMap.Alloc(board))
			using (var removeTupleInfos = TempList<RemoveTupleInfo>.Alloc())
			using (var removeTupleIndexFive = TempList<int>.Alloc())
			using (var removeTupleIndexFour = TempList<int>.Alloc())
			using (var removeTupleIndexOthers = TempList<int>.Alloc())
			{
				for (int ix = 0; ix < removeTuples.Count; ++ix)
				{
					var tuple = removeTuples[ix];
					CellType color = GetTupleColor(board, tuple);
					bool isHorizontal = IsHorizontalRemove(tuple);
					int count = tuple.Count;
					// Horizontal runs are indexed in cols_tupleIndex and vertical runs in
					// rows_tupleIndex, so the map checked later for a run holds runs of the
					// opposite direction. Where runs share cells in one map, the later index
					// overwrites the earlier one.
					if (isHorizontal)
					{
						cols_tupleIndex.Set(tuple, ix);
					}
					else
					{
						rows_tupleIndex.Set(tuple, ix);
					}
					removeTupleInfos.Add(new RemoveTupleInfo(isHorizontal, color));
					if (count >= 5)
					{
						removeTupleIndexFive.Add(ix);
					}
					else if (count == 4)
					{
						removeTupleIndexFour.Add(ix);
					}
					else
					{
						removeTupleIndexOthers.Add(ix);
					}
				}

				DataCellPosSet totalRemove = DataCellPosSet.Empty;

				foreach (var tupleIndex in removeTupleIndexFive)
				{
					var tuple = removeTuples[tupleIndex];
					var info = removeTupleInfos[tupleIndex];

					// A run is skipped only when every one of its cells is claimed; a partly
					// claimed run is still added whole.
					if(tuple.Except(totalRemove) == DataCellPosSet.Empty )
						continue;
					
					totalRemove = totalRemove.Union(tuple);
					outStyleRemove.Add(new BoardStyleRemove(
						StyleJoinType.STYLE_JOIN5,
						tuple,
						info.color,
						DataCellPos.Invalid));
				}

				foreach (var tupleIndex in removeTupleIndexFour)
				{
					var tuple = removeTuples[tupleIndex];
					var info = removeTupleInfos[tupleIndex];

					if(tuple.Except(totalRemove) == DataCellPosSet.Empty )
						continue;
					
					totalRemove = totalRemove.Union(tuple);
					outStyleRemove.Add(new BoardStyleRemove(
						StyleJoinType.STYLE_JOIN4,
						tuple,
						info.color,
						DataCellPos.Invalid));
				}

				foreach (int tupleIndex in removeTupleIndexOthers)
				{
					var tuple = removeTuples[tupleIndex];
					var info = removeTupleInfos[tupleIndex];
					var oppsiteMap = (info.isHorizontal ? rows_tupleIndex : cols_tupleIndex);

					foreach (var pos in tuple)
					{
						// -1 means no run of the other direction covers this cell, and continue
						// moves to the next cell, not the next run. Example: a horizontal run at
						// row 2, columns 1 to 3, and a vertical run at column 2, rows 1 to 3, give
						// one five-cell cross at (2,2). When the vertical run's turn comes, all
						// five cells are claimed, so it is skipped.
						int oppsiteIndex = oppsiteMap.GetIndex(pos);
						if (oppsiteIndex != -1)
						{
							var oppsiteTuple = removeTuples[oppsiteIndex];
							var oppsiteInfo = removeTupleInfos[oppsiteIndex];

							var total = tuple.Union(oppsiteTuple);

							if(total.Except(totalRemove) == DataCellPosSet.Empty )
								continue;
							
							totalRemove = totalRemove.Union(total);
							CellType foreColor = info.color;
							// A run of wildcards alone has no six-colour type, so the crossing
							// run's colour is used instead.
							if (!DataCell.IsIn6Color(foreColor))
							{
								foreColor = oppsiteInfo.color;
							}
							outStyleRemove.Add(new BoardStyleRemove(
								StyleJoinType.STYLE_CROSS,
								total,
								foreColor,
								pos));
						}
					}
				}
			}
		}

		public static void CalculateStyleRemovePos(List<BoardStyleRemove> styleRemove, IRandomGenerator random, DataCellPos cast, DataCellPosSet moving)
		{
			// Cross matches keep the crossing cell set in GetStyleRemove. Five and four matches
			// get a centre from GetMovingCenter, and the changed entry is stored back in the list.
			var size = styleRemove.Count;
			for (int i = 0; i < size; ++i)
			{
				var tupleStyle = styleRemove[i];
				switch (tupleStyle.type)
				{
				case StyleJoinType.STYLE_CROSS:
					break;
				case StyleJoinType.STYLE_JOIN5:
				case StyleJoinType.STYLE_JOIN4:
					tupleStyle.pos = GetMovingCenter(random, cast, moving, tupleStyle.tuple);
					styleRemove[i] = tupleStyle;
					break;
				}
			}
		}

		static private CellType GetTupleColor(DataBoard board, DataCellPosSet tuple)
		{
			foreach (var pos in tuple)
			{
				var cell = board.GetCell(pos);
				// The first six-colour cell in set order gives the colour; a run without one is
				// reported as CELL_TYPE_MACTH_ANY_ATTACK.
				if (DataCell.IsIn6Color(cell.type))
				{
					return cell.type;
				}
			}
			return CellType.CELL_TYPE_MACTH_ANY_ATTACK;
		}

		static private bool IsHorizontalRemove(DataCellPosSet set)
		{
			if (set.Count < 2)
			{
				return false;
			}

			DataCellPos pos0 = set.First();
			set = set.Except(pos0);
			DataCellPos pos1 = set.First();

			return pos0.Row == pos1.Row;
		}

		static private DataCellPos GetMovingCenter(IRandomGenerator random, DataCellPos cast, DataCellPosSet allMoving, DataCellPosSet tuple)
		{
			// The choice goes in order: the cast cell if it is in the run, else the run's only
			// moving cell, else a random moving cell of the run, else a random cell of the whole
			// run.
			if (cast.IsValid && tuple.Contains(cast))
			{
				return cast;
			}
			var interset = tuple.Intersect(allMoving);
			if (interset.Count == 1)
			{
				return interset.First();
			}
			using (var history = TempList<DataCellPos>.Alloc())
			{
				if (interset.Count > 0)
				{
					interset.GetCells(history);
				}
				else
				{
					tuple.GetCells(history);
				}
				return history[random.RandomIntRange(0, history.Count)];
			}
		}

		private struct RemoveTupleInfo
		{
			public readonly bool isHorizontal;
			public readonly CellType color;
			public RemoveTupleInfo(bool isHorizontal, CellType color)
			{
				this.isHorizontal = isHorizontal;
				this.color = color;
			}
		}

		/// <summary>
		/// Maps each board cell to a run index, with -1 where no run lies. Instances come from an
		/// object pool and go back on Dispose, which is why GetStyleRemove holds them in using
		/// blocks.
		/// </summary>
		private class TupleRemoveIndexMap : System.IDisposable
		{
			private int[,] tupleIndex;

			public static TupleRemoveIndexMap Alloc(DataBoard board)
			{
				var tuple = ObjectPool<TupleRemoveIndexMap>.Alloc();
				if (tuple.tupleIndex == null)
				{
					tuple.tupleIndex = new int[board.RowCount, board.ColCount];
				}
				CollectionUtils.Fill(tuple.tupleIndex, -1);
				return tuple;
			}

			public void Dispose()
			{
				ObjectPool<TupleRemoveIndexMap>.Dealloc(this);
			}

			public void Set(DataCellPosSet tuple, int index)
			{
				foreach (var pos in tuple)
				{
					tupleIndex[pos.Row, pos.Col] = index;
				}
			}

			public int GetIndex(DataCellPos pos)
			{
				return tupleIndex[pos.Row, pos.Col];
			}
		}
	}
}
