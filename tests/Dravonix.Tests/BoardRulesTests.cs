using System.Collections.Generic;
using System.Linq;
using Dravonix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravonix.Tests
{
    public class BoardRulesTests
    {
        /// <summary>
        /// One string a row, row 0 first: R G B Y P colours, L life, W attack wildcard, X bomb,
        /// I iron, E empty, D cook cell; a lower-case colour is frozen, > moves right, ^ moves up.
        /// </summary>
        internal static DataBoard Board(params string[] rows)
        {
            var board = new DataBoard();
            for (int row = 0; row < rows.Length; row++)
            {
                for (int col = 0; col < rows[row].Length; col++)
                {
                    char c = rows[row][col];
                    // The letter is upper-cased before the lookup. For example 'r' gives red, and
                    // the check below then freezes it. '>' and '^' have no upper case, so they
                    // first map to iron and are overwritten just after.
                    var cell = new DataCell { row = row, col = col, type = Type(char.ToUpper(c)) };
                    if (char.IsLower(c))
                    {
                        cell.state = CellState.CELL_STATE_FREEZE;
                    }
                    if (c == '>' || c == '^')
                    {
                        cell.type = CellType.CELL_TYPE_RED;
                        cell.state = c == '>' ? CellState.CELL_STATE_MOVE_RIGHT : CellState.CELL_STATE_MOVE_UP;
                    }
                    // The index uses the board's own ColCount and not the string length, so a
                    // short row leaves the rest of that board row as DataBoard built it.
                    board.cells[row * board.ColCount + col] = cell;
                }
            }
            return board;
        }

        /// <summary>
        /// Any character not listed here, 'I' included, becomes iron.
        /// </summary>
        static CellType Type(char c)
        {
            switch (c)
            {
            case 'R': return CellType.CELL_TYPE_RED;
            case 'G': return CellType.CELL_TYPE_GREEN;
            case 'B': return CellType.CELL_TYPE_BLUE;
            case 'Y': return CellType.CELL_TYPE_YELLOW;
            case 'P': return CellType.CELL_TYPE_PURPLE;
            case 'L': return CellType.CELL_TYPE_LIFE;
            case 'W': return CellType.CELL_TYPE_MACTH_ANY_ATTACK;
            case 'X': return CellType.CELL_TYPE_BOMB_ANY;
            case 'E': return CellType.CELL_TYPE_EMPTY;
            case 'D': return CellType.CELL_TYPE_DROP_BOTTOM;
            default: return CellType.CELL_TYPE_IRON;
            }
        }

        /// <summary>
        /// Takes row, col pairs; for example Set(0, 3, 5, 5) holds (0,3) and (5,5). The result of
        /// Add is assigned back each time. An odd count of numbers throws when rowCols[i + 1] runs
        /// past the end.
        /// </summary>
        static DataCellPosSet Set(params int[] rowCols)
        {
            var set = DataCellPosSet.Empty;
            for (int i = 0; i < rowCols.Length; i += 2)
            {
                set = set.Add(rowCols[i], rowCols[i + 1]);
            }
            return set;
        }

        static List<BoardStyleRemove> Styles(DataBoard board)
        {
            // The runs have to be found first, because GetStyleRemove builds the styles from that
            // run list.
            var runs = new List<DataCellPosSet>();
            BoardScanner.GetAllJoinedTuple(board, runs);
            var styles = new List<BoardStyleRemove>();
            BoardScanner.GetStyleRemove(board, runs, styles);
            return styles;
        }

        [Fact]
        public void SwapNeedsARunANeighbourAndNoFixedCellButABombReachesAnyColour()
        {
            // Swapping G at (0,2) with R at (0,3) turns row 0 into RRRG, which is a run. Swapping
            // (0,0) with (1,0) makes no run of three anywhere.
            var board = Board("RRGR", "GBBY");
            Assert.Equal(BoardSwapState.Swapable, BoardScanner.CheckSwapable(board, 0, 2, 0, 3));
            Assert.Equal(BoardSwapState.NotSwapable, BoardScanner.CheckSwapable(board, 0, 0, 1, 0));
            // The frozen red at (1,1) is expected to give FixLeft when it is the first cell of the
            // swap and FixRight when it is the second. Diagonal, non-adjacent and off-board pairs
            // are all InvalidMove.
            board = Board("RRGR", "GrBY");
            Assert.Equal(BoardSwapState.InvalidMove, BoardScanner.CheckSwapable(board, 0, 0, 1, 1));
            Assert.Equal(BoardSwapState.InvalidMove, BoardScanner.CheckSwapable(board, 0, 0, 0, 2));
            Assert.Equal(BoardSwapState.InvalidMove, BoardScanner.CheckSwapable(board, 0, 6, 0, 7));
            Assert.Equal(BoardSwapState.FixLeft, BoardScanner.CheckSwapable(board, 1, 1, 0, 1));
            Assert.Equal(BoardSwapState.FixRight, BoardScanner.CheckSwapable(board, 0, 1, 1, 1));
            // The bomb at (0,0) is expected to pair with the red at (0,3) although they are not
            // neighbours. The same pairing with the frozen red at (1,3) is refused.
            board = Board("XIIR", "IIIr");
            Assert.Equal(BoardSwapState.Swapable, BoardScanner.CheckSwapable(board, 0, 0, 0, 3));
            Assert.Equal(BoardSwapState.InvalidMove, BoardScanner.CheckSwapable(board, 0, 0, 1, 3));
        }

        [Fact]
        public void RunsJoinThroughWildcardsButNotLifeWithColours()
        {
            var runs = new List<DataCellPosSet>();
            // Row 0 is R W R and counts as a run through the wildcard. Row 1 is L L L R; life does
            // not join the colour, so that run stops at three cells. The G G in column 0 is too
            // short, so exactly two runs are expected.
            BoardScanner.GetAllJoinedTuple(Board("RWRI", "LLLR", "GIII", "GIII"), runs);
            Assert.Contains(Set(0, 0, 0, 1, 0, 2), runs);
            Assert.Contains(Set(1, 0, 1, 1, 1, 2), runs);
            Assert.Equal(2, runs.Count);
            Assert.True(BoardScanner.CheckBoardRemovable(Board("GGG")));
            Assert.False(BoardScanner.CheckBoardRemovable(Board("GLG")));
        }

        [Fact]
        public void PlainRunHasNoStyleButLongRunsAndCrossesDo()
        {
            // A plain three-run gives no style, whether horizontal or vertical.
            Assert.Empty(Styles(Board("RRRI")));
            Assert.Empty(Styles(Board("RIII", "RIII", "RIII")));

            var four = Styles(Board("GGGGI")).Single();
            Assert.Equal(StyleJoinType.STYLE_JOIN4, four.type);
            Assert.Equal(CellType.CELL_TYPE_GREEN, four.color);

            // Five blues in row 0 and three in column 0 overlap at (0,0). Only the first style is
            // checked, and it must be JOIN5.
            var five = Styles(Board("BBBBBI", "BIIIII", "BIIIII")).First();
            Assert.Equal(StyleJoinType.STYLE_JOIN5, five.type);

            // A three-run across and a three-run down share (0,0), so the cross holds 3 + 3 - 1 =
            // 5 cells and is centred on the shared corner.
            var cross = Styles(Board("YYYI", "YIII", "YIII")).Single();
            Assert.Equal(StyleJoinType.STYLE_CROSS, cross.type);
            Assert.Equal(new DataCellPos(0, 0), cross.pos);
            Assert.Equal(5, cross.tuple.Count);
        }

        [Fact]
        public void StyleCentreIsTheCastCellThenTheOneMovedCell()
        {
            var styles = Styles(Board("GGGGI"));
            var random = new RandomGenerator(new GLibcRandomGen());
            // When a cast cell is given, it becomes the style's position.
            BoardScanner.CalculateStyleRemovePos(styles, random, new DataCellPos(0, 2), DataCellPosSet.Empty);
            Assert.Equal(new DataCellPos(0, 2), styles[0].pos);
            // With no cast cell, the test expects (0,3): of the two moved cells, that is the one
            // inside the four-run, while (5,5) is off it.
            BoardScanner.CalculateStyleRemovePos(styles, random, DataCellPos.Invalid, Set(0, 3, 5, 5));
            Assert.Equal(new DataCellPos(0, 3), styles[0].pos);
        }

        [Fact]
        public void DeadBoardNeedsReset()
        {
            // The colour at (r,c) is the (r + c) mod 6th letter of R G B Y P L. Each row and each
            // column therefore holds six different cells, and no swap is expected to make a run,
            // so a reset is needed. The second board has the swap found in the first test.
            Assert.True(BoardScanner.NeedReset(Board("RGBYPL", "GBYPLR", "BYPLRG", "YPLRGB", "PLRGBY", "LRGBYP")));
            Assert.False(BoardScanner.NeedReset(Board("RRGR", "GBBY")));
        }

        [Fact]
        public void BestMovePrefersTheLongerRun()
        {
            // Swapping (0,3) with (1,3) makes a five-run; the sideways swaps make three-runs.
            var board = Board("GRRBRRI", "IIIRIII");
            int r1, c1, r2, c2;
            // The expected pair lists (0,3) first and (1,3) second.
            Assert.True(BoardScanner.FindBestMove(board, out r1, out c1, out r2, out c2));
            Assert.Equal((0, 3, 1, 3), (r1, c1, r2, c2));
            // RGB over GBR has no swap that makes a run, so no move is found.
            Assert.False(BoardScanner.FindBestMove(Board("RGB", "GBR"), out r1, out c1, out r2, out c2));
        }

        [Fact]
        public void BombClearsTheOtherCellsColour()
        {
            DataCell bomb = new DataCell { type = CellType.CELL_TYPE_BOMB_ANY };
            DataCell red = new DataCell { type = CellType.CELL_TYPE_RED };
            // The colour is taken from whichever cell is not the bomb. A wildcard partner gives
            // ANY_5_COLOR, two bombs give ANY_6_COLOR, and two reds or an iron partner give NULL.
            Assert.Equal(CellType.CELL_TYPE_RED, BoardCellBombAny.GetRemoveTypeOnSwap(red, bomb));
            Assert.Equal(CellType.CELL_TYPE_ANY_5_COLOR, BoardCellBombAny.GetRemoveTypeOnSwap(bomb, new DataCell { type = CellType.CELL_TYPE_MACTH_ANY_ATTACK }));
            Assert.Equal(CellType.CELL_TYPE_ANY_6_COLOR, BoardCellBombAny.GetRemoveTypeOnSwap(bomb, bomb));
            Assert.Equal(CellType.CELL_TYPE_NULL, BoardCellBombAny.GetRemoveTypeOnSwap(red, red));
            Assert.Equal(CellType.CELL_TYPE_NULL, BoardCellBombAny.GetRemoveTypeOnSwap(bomb, new DataCell { type = CellType.CELL_TYPE_IRON }));

            var random = new RandomGenerator(new GLibcRandomGen());
            // The purple at (0,2) is the bomb's neighbour, so it is the colour chosen.
            Assert.Equal(CellType.CELL_TYPE_PURPLE, BoardCellBombAny.FindNearbyColor(random, new DataCellPos(0, 1), Board("IXP", "IIIII")));
            // With no colour beside the bomb, the colour is one on the board.
            DataBoard far = Board("IXI", "IIIII", "IIIIG");
            Assert.Equal(CellType.CELL_TYPE_GREEN, BoardCellBombAny.FindNearbyColor(random, new DataCellPos(0, 1), far));
            // On this board a count of -1 is expected to give an empty list.
            Assert.Empty(SkillUtil.FindRandomCellList(random, far, -1, CellType.CELL_TYPE_ANY, CellState.CELL_STATE_ANY));
        }

        [Fact]
        public void AutoMoveCellsStepUnlessBlockedFallingOrLeavingTheBoard()
        {
            // (0,1) moves right into the green at (0,2). (0,6) is already at the right edge. (2,4)
            // moves up into the iron at (1,4).
            var board = Board("I>GIII>", "IIIIIII", "IIII^II");
            Assert.True(BoardCellAutoMove.HasAutoMove(board));
            var swaps = new List<DataCellPosPair>();
            DataCellPosSet removed;
            // Only the step into the green swaps. Afterwards the moving state is on (0,2), the
            // edge cell comes back in removed, and the upward cell blocked by iron makes no swap.
            BoardCellAutoMove.CalculateMove(board, swaps, out removed);
            var swap = swaps.Single();
            Assert.Equal(new DataCellPos(0, 1), swap.Pos1);
            Assert.Equal(new DataCellPos(0, 2), swap.Pos2);
            Assert.Equal(CellState.CELL_STATE_MOVE_RIGHT, board.GetCell(0, 2).state);
            Assert.Equal(Set(0, 6), removed);

            // Above an empty cell the column is still falling, so nothing there moves.
            swaps.Clear();
            BoardCellAutoMove.CalculateMove(Board("E", ">G"), swaps, out removed);
            Assert.Empty(swaps);
            Assert.False(BoardCellAutoMove.HasAutoMove(Board("RGB")));
        }

        [Fact]
        public void OnlyPlainCellsGetTheSelectAnimation()
        {
            // Only a plain colour cell gets the animation; iron, or a red in the locked state,
            // does not.
            Assert.True(BoardCellAnimation.HasSelectAnimation(new DataCell { type = CellType.CELL_TYPE_RED }));
            Assert.False(BoardCellAnimation.HasSelectAnimation(new DataCell { type = CellType.CELL_TYPE_IRON }));
            Assert.False(BoardCellAnimation.HasSelectAnimation(new DataCell { type = CellType.CELL_TYPE_RED, state = CellState.CELL_STATE_LOCKED }));
        }

        [Fact]
        public void RandomCoreRepeatsTheSameSequenceForASeed()
        {
            var gen = new GLibcRandomGen();
            gen.SetSeed(1);
            // These are the fixed outputs for seed 1, so any change to GLibcRandomGen's step shows
            // up here.
            Assert.Equal(new[] { 1103527590, 377401575, 662824084 }, new[] { gen.Rand(), gen.Rand(), gen.Rand() });
            gen.SetSeed(-1);
            // A seed of -1 is expected to be read back as int.MaxValue.
            Assert.Equal(int.MaxValue, gen.GetSeed());
        }
    }
}
