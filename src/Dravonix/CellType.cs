using System;

namespace Dravonix
{
    /// <summary>
    /// A cell's kind, one bit each, so a mask can stand for several kinds.
    /// </summary>
    [Flags]
    public enum CellType
    {
        CELL_TYPE_NULL = 0,
        CELL_TYPE_RED = 1 << 0,
        CELL_TYPE_GREEN = 1 << 1,
        CELL_TYPE_BLUE = 1 << 2,
        CELL_TYPE_YELLOW = 1 << 3,
        CELL_TYPE_PURPLE = 1 << 4,
        CELL_TYPE_LIFE = 1 << 5,
        // Matches with any attack colour.
        CELL_TYPE_MACTH_ANY_ATTACK = 1 << 6,
        CELL_TYPE_IRON = 1 << 7,
        CELL_TYPE_ADOBE = 1 << 8,
        CELL_TYPE_EMPTY = 1 << 9,
        // Cook cells: they fall through the board and count when they reach the bottom.
        CELL_TYPE_DROP_BOTTOM = 1 << 10,
        CELL_TYPE_BOMB_ANY = 1 << 11,

        CELL_TYPE_ANY_5_COLOR = CELL_TYPE_RED | CELL_TYPE_GREEN | CELL_TYPE_BLUE | CELL_TYPE_YELLOW | CELL_TYPE_PURPLE,
        CELL_TYPE_ANY_ATTACK = CELL_TYPE_ANY_5_COLOR,
        CELL_TYPE_ANY_6_COLOR = CELL_TYPE_ANY_5_COLOR | CELL_TYPE_LIFE,
        CELL_TYPE_ANY = (1 << 12) - 1,
    }

    /// <summary>
    /// What lies on a cell; a cell has one state. CELL_STATE_ANY matches every state in filters.
    /// </summary>
    public enum CellState
    {
        CELL_STATE_NORMAL,
        CELL_STATE_BOMB,
        CELL_STATE_CHAIN_BOLT,
        CELL_STATE_CROSS,
        CELL_STATE_EFFECT_X2,
        CELL_STATE_EFFECT_X3,
        CELL_STATE_EVIL,
        CELL_STATE_FREEZE,
        CELL_STATE_GOLD,
        CELL_STATE_LOCKED,
        CELL_STATE_MOVE_LEFT,
        CELL_STATE_MOVE_DOWN,
        CELL_STATE_MOVE_RIGHT,
        CELL_STATE_MOVE_UP,
        CELL_STATE_ANY = -1,
    }

    public static class BoardColorCells
    {
        private static readonly CellType[] SixColors =
        {
            CellType.CELL_TYPE_RED, CellType.CELL_TYPE_GREEN, CellType.CELL_TYPE_BLUE,
            CellType.CELL_TYPE_YELLOW, CellType.CELL_TYPE_PURPLE, CellType.CELL_TYPE_LIFE,
        };

        public static bool IsIn6Color(DataCell cell)
        {
            return DataCell.IsIn6Color(cell.type);
        }

        public static bool IsAttackWildcardCell(DataCell cell)
        {
            return cell.type == CellType.CELL_TYPE_MACTH_ANY_ATTACK;
        }

        public static CellType GetRandom6Color(IRandomGenerator random)
        {
            return SixColors[random.RandomIntRange(0, SixColors.Length)];
        }
    }
}
