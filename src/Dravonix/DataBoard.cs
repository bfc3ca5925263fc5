using System.Collections;
using System.Collections.Generic;

namespace Dravonix
{
    public enum BoardSwapState
    {
        Swapable,
        NotSwapable,
        InvalidMove,
        FixLeft,
        FixRight,
    }

    public enum StyleJoinType
    {
        STYLE_JOIN4,
        STYLE_JOIN5,
        STYLE_CROSS,
    }

    /// <summary>
    /// A special removal: a four-run, a five-run or a cross, with the place where its special
    /// cell appears.
    /// </summary>
    public struct BoardStyleRemove
    {
        public StyleJoinType type;
        public DataCellPosSet tuple;
        public CellType color;
        public DataCellPos pos;

        public BoardStyleRemove(StyleJoinType type, DataCellPosSet tuple, CellType color, DataCellPos pos)
        {
            this.type = type;
            this.tuple = tuple;
            this.color = color;
            this.pos = pos;
        }
    }

    /// <summary>
    /// The fight board: RowCount rows of ColCount cells, row-major, row 0 at the bottom.
    /// </summary>
    public class DataBoard : IEnumerable<DataCellPos>
    {
        public int rowCount = DataCellPos.ROW_COUNT;
        public int colCount = DataCellPos.COL_COUNT;
        public DataCell[] cells;

        public DataBoard()
        {
            cells = new DataCell[rowCount * colCount];
            for (int row = 0; row < rowCount; row++)
            {
                for (int col = 0; col < colCount; col++)
                {
                    cells[row * colCount + col] = new DataCell { row = row, col = col, type = CellType.CELL_TYPE_EMPTY };
                }
            }
        }

        public int RowCount
        {
            get { return rowCount; }
        }

        public int ColCount
        {
            get { return colCount; }
        }

        public DataCell GetCell(int row, int col)
        {
            return cells[row * colCount + col];
        }

        public DataCell GetCell(DataCellPos pos)
        {
            return GetCell(pos.Row, pos.Col);
        }

        /// <summary>
        /// The two cells trade what lies on them; each keeps its place.
        /// </summary>
        public void SwapCells(DataCellPos pos1, DataCellPos pos2)
        {
            int i1 = pos1.Row * colCount + pos1.Col;
            int i2 = pos2.Row * colCount + pos2.Col;
            DataCell c1 = cells[i1];
            DataCell c2 = cells[i2];
            cells[i1].type = c2.type;
            cells[i1].state = c2.state;
            cells[i2].type = c1.type;
            cells[i2].state = c1.state;
        }

        /// <summary>
        /// The places in range whose cell is of a kind in the type mask and in the state.
        /// </summary>
        public DataCellPosSet Filter(DataCellPosSet range, CellType type, CellState state)
        {
            DataCellPosSet result = DataCellPosSet.Empty;
            foreach (DataCellPos pos in range)
            {
                if (pos.Row < rowCount && pos.Col < colCount && GetCell(pos).Accept(type, state))
                {
                    result = result.Add(pos);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds to the list, in row-major order, the places whose cell is of a kind in the type
        /// mask and in the state, and that the filter, if any, lets through.
        /// </summary>
        public void FindCellPosListByTypeAndState(List<DataCellPos> list, CellType type, CellState state, System.Func<DataCellPos, bool> filter)
        {
            foreach (DataCellPos pos in this)
            {
                if (GetCell(pos).Accept(type, state) && (filter == null || filter(pos)))
                {
                    list.Add(pos);
                }
            }
        }

        public IEnumerator<DataCellPos> GetEnumerator()
        {
            for (int row = 0; row < rowCount; row++)
            {
                for (int col = 0; col < colCount; col++)
                {
                    yield return new DataCellPos(row, col);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The board seen as if (row1, col1) held type1 and (row2, col2) held type2, so a swap can be
    /// scanned without changing the board.
    /// </summary>
    public struct OverrideBoard
    {
        public DataBoard board;
        public int row1;
        public int col1;
        public int row2;
        public int col2;
        public CellType type1;
        public CellType type2;

        public int RowCount
        {
            get { return board.RowCount; }
        }

        public int ColCount
        {
            get { return board.ColCount; }
        }

        public CellType GetCellType(int row, int col)
        {
            if (row == row1 && col == col1)
            {
                return type1;
            }
            if (row == row2 && col == col2)
            {
                return type2;
            }
            return board.GetCell(row, col).type;
        }
    }
}
