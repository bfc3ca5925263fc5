using System.Collections;
using System.Collections.Generic;

namespace Dravonix
{
    /// <summary>
    /// One cell of the board; default(DataCell) is no cell.
    /// </summary>
    public struct DataCell
    {
        public CellType type;
        public CellState state;
        public int row;
        public int col;

        public static bool IsIn6Color(CellType type)
        {
            return type != CellType.CELL_TYPE_NULL && (type & ~CellType.CELL_TYPE_ANY_6_COLOR) == 0;
        }

        /// <summary>
        /// True when the cell's type is one of the kinds in the mask.
        /// </summary>
        public bool AcceptType(CellType mask)
        {
            return (type & mask) != 0;
        }

        public bool AcceptState(CellState[] states)
        {
            return System.Array.IndexOf(states, state) >= 0;
        }

        public bool Accept(CellType typeMask, CellState cellState)
        {
            return AcceptType(typeMask) && (cellState == CellState.CELL_STATE_ANY || state == cellState);
        }

        /// <summary>
        /// A fixed cell can be neither swapped nor moved: blocks, holes, and frozen or locked cells.
        /// </summary>
        public bool IsFixed()
        {
            return AcceptType(CellType.CELL_TYPE_EMPTY | CellType.CELL_TYPE_IRON | CellType.CELL_TYPE_ADOBE)
                || state == CellState.CELL_STATE_FREEZE
                || state == CellState.CELL_STATE_LOCKED;
        }

        public bool IsCookType()
        {
            return type == CellType.CELL_TYPE_DROP_BOTTOM;
        }

        /// <summary>
        /// The money that removing the cell brings in the dungeon: a gold cell brings the
        /// dungeon's cell money.
        /// </summary>
        public int CalcMoney(ConfDungeon dungeon)
        {
            return state == CellState.CELL_STATE_GOLD && dungeon != null ? dungeon.cell_money : 0;
        }
    }

    /// <summary>
    /// A place on the board; row 0 is the bottom row.
    /// </summary>
    public struct DataCellPos
    {
        public const int ROW_COUNT = 6;
        public const int COL_COUNT = 7;

        public static readonly DataCellPos Invalid = new DataCellPos(-1, -1);

        public int row;
        public int col;

        public DataCellPos(int row, int col)
        {
            this.row = row;
            this.col = col;
        }

        public int Row
        {
            get { return row; }
        }

        public int Col
        {
            get { return col; }
        }

        public bool IsValid
        {
            get { return row >= 0 && row < ROW_COUNT && col >= 0 && col < COL_COUNT; }
        }

        /// <summary>
        /// The place next to this one in the direction; up is the next row. MOVE_NONE gives
        /// this place.
        /// </summary>
        public DataCellPos GetAdjacent(MoveDirection direction)
        {
            switch (direction)
            {
                case MoveDirection.MOVE_LEFT: return new DataCellPos(row, col - 1);
                case MoveDirection.MOVE_RIGHT: return new DataCellPos(row, col + 1);
                case MoveDirection.MOVE_DOWN: return new DataCellPos(row - 1, col);
                case MoveDirection.MOVE_UP: return new DataCellPos(row + 1, col);
                default: return this;
            }
        }

        public override string ToString()
        {
            return string.Format("({0},{1})", row, col);
        }
    }

    public enum MoveDirection
    {
        MOVE_NONE,
        MOVE_LEFT,
        MOVE_RIGHT,
        MOVE_DOWN,
        MOVE_UP,
    }

    public static class MoveDirectionEx
    {
        /// <summary>
        /// The opposite direction; MOVE_NONE stays.
        /// </summary>
        public static MoveDirection Reverse(this MoveDirection direction)
        {
            switch (direction)
            {
                case MoveDirection.MOVE_LEFT: return MoveDirection.MOVE_RIGHT;
                case MoveDirection.MOVE_RIGHT: return MoveDirection.MOVE_LEFT;
                case MoveDirection.MOVE_DOWN: return MoveDirection.MOVE_UP;
                case MoveDirection.MOVE_UP: return MoveDirection.MOVE_DOWN;
                default: return direction;
            }
        }
    }

    /// <summary>
    /// The two cells of a swap.
    /// </summary>
    public struct DataCellPosPair
    {
        public readonly DataCellPos Pos1;
        public readonly DataCellPos Pos2;

        public DataCellPosPair(int row1, int col1, int row2, int col2)
        {
            Pos1 = new DataCellPos(row1, col1);
            Pos2 = new DataCellPos(row2, col2);
        }

        public bool IsValid
        {
            get { return Pos1.IsValid && Pos2.IsValid; }
        }
    }

    /// <summary>
    /// An unchanging set of board places, one bit a place; every operation gives a new set and
    /// enumerates in row-major order.
    /// </summary>
    public struct DataCellPosSet : IEnumerable<DataCellPos>
    {
        public static readonly DataCellPosSet Empty = new DataCellPosSet();
        public static readonly DataCellPosSet All = new DataCellPosSet((1UL << (DataCellPos.ROW_COUNT * DataCellPos.COL_COUNT)) - 1);

        private readonly ulong bits;

        private DataCellPosSet(ulong bits)
        {
            this.bits = bits;
        }

        private static ulong Bit(int row, int col)
        {
            return 1UL << (row * DataCellPos.COL_COUNT + col);
        }

        public int Count
        {
            get { return System.Numerics.BitOperations.PopCount(bits); }
        }

        public DataCellPosSet Add(int row, int col)
        {
            return new DataCellPosSet(bits | Bit(row, col));
        }

        public DataCellPosSet Add(DataCellPos pos)
        {
            return Add(pos.Row, pos.Col);
        }

        public DataCellPosSet Except(DataCellPos pos)
        {
            return new DataCellPosSet(bits & ~Bit(pos.Row, pos.Col));
        }

        public DataCellPosSet Except(DataCellPosSet other)
        {
            return new DataCellPosSet(bits & ~other.bits);
        }

        public DataCellPosSet Union(DataCellPosSet other)
        {
            return new DataCellPosSet(bits | other.bits);
        }

        public DataCellPosSet Intersect(DataCellPosSet other)
        {
            return new DataCellPosSet(bits & other.bits);
        }

        public bool Contains(DataCellPos pos)
        {
            return pos.IsValid && (bits & Bit(pos.Row, pos.Col)) != 0;
        }

        /// <summary>
        /// The first place in row-major order; Invalid for the empty set.
        /// </summary>
        public DataCellPos First()
        {
            if (bits == 0)
            {
                return DataCellPos.Invalid;
            }
            int index = System.Numerics.BitOperations.TrailingZeroCount(bits);
            return new DataCellPos(index / DataCellPos.COL_COUNT, index % DataCellPos.COL_COUNT);
        }

        /// <summary>
        /// Adds the places to the list, in row-major order.
        /// </summary>
        public void GetCells(List<DataCellPos> cells)
        {
            foreach (DataCellPos pos in this)
            {
                cells.Add(pos);
            }
        }

        public IEnumerator<DataCellPos> GetEnumerator()
        {
            for (ulong rest = bits; rest != 0; rest &= rest - 1)
            {
                int index = System.Numerics.BitOperations.TrailingZeroCount(rest);
                yield return new DataCellPos(index / DataCellPos.COL_COUNT, index % DataCellPos.COL_COUNT);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public static bool operator ==(DataCellPosSet a, DataCellPosSet b)
        {
            return a.bits == b.bits;
        }

        public static bool operator !=(DataCellPosSet a, DataCellPosSet b)
        {
            return a.bits != b.bits;
        }

        public override bool Equals(object o)
        {
            return o is DataCellPosSet && ((DataCellPosSet)o).bits == bits;
        }

        public override int GetHashCode()
        {
            return bits.GetHashCode();
        }
    }
}
