/*
 * Bundles every player-side modifier object and owns the static tables that turn a cell type or
 * state into an array slot for them. Reset restores each part to its starting values in place.
 */
using System.Collections.Generic;

namespace Dravonix
{
    public class PlayerPropertyChangeMap
    {
        /// <summary>
        /// The attack, hp, def and heal arrays and the transcolor table each have a slot for every
        /// index here, match-any's 6 too.
        /// </summary>
        public static readonly Dictionary<CellType, int> RemovableTypeId = new Dictionary<CellType, int>(Singleton<CellTypeEqualityComparer>.Instance)
        {
            { CellType.CELL_TYPE_RED, 0 },
            { CellType.CELL_TYPE_GREEN, 1 },
            { CellType.CELL_TYPE_BLUE, 2 },
            { CellType.CELL_TYPE_YELLOW, 3 },
            { CellType.CELL_TYPE_PURPLE, 4 },
            { CellType.CELL_TYPE_LIFE, 5 },
            { CellType.CELL_TYPE_MACTH_ANY_ATTACK, 6 },
        };

        /// <summary>
        /// Eight slots for cell generation weights. Iron takes 6 and match-any moves to 7, so the
        /// match-any id here differs from its RemovableTypeId and the two tables can't be swapped.
        /// </summary>
        public static readonly Dictionary<CellType, int> DroppableTypeId = new Dictionary<CellType, int>(Singleton<CellTypeEqualityComparer>.Instance)
        {
            { CellType.CELL_TYPE_RED, 0 },
            { CellType.CELL_TYPE_GREEN, 1 },
            { CellType.CELL_TYPE_BLUE, 2 },
            { CellType.CELL_TYPE_YELLOW, 3 },
            { CellType.CELL_TYPE_PURPLE, 4 },
            { CellType.CELL_TYPE_LIFE, 5 },
            { CellType.CELL_TYPE_IRON, 6 },
            { CellType.CELL_TYPE_MACTH_ANY_ATTACK, 7 },
        };

        /// <summary>
        /// Nine state slots, matching the length of each row in the type-and-state weight table;
        /// states absent here never receive weight.
        /// </summary>
        public static readonly Dictionary<CellState, int> DroppableStateId = new Dictionary<CellState, int>(Singleton<CellStateEqualityComparer>.Instance)
        {
            { CellState.CELL_STATE_NORMAL, 0 },
            { CellState.CELL_STATE_BOMB, 1 },
            { CellState.CELL_STATE_CHAIN_BOLT, 2 },
            { CellState.CELL_STATE_CROSS, 3 },
            { CellState.CELL_STATE_EFFECT_X2, 4 },
            { CellState.CELL_STATE_EFFECT_X3, 5 },
            { CellState.CELL_STATE_EVIL, 6 },
            { CellState.CELL_STATE_FREEZE, 7 },
            { CellState.CELL_STATE_GOLD, 8 },
        };

        /// <summary>
        /// Each part is created once and kept for the map's lifetime; Reset clears the parts in
        /// place rather than replacing them.
        /// </summary>
        public readonly PropertyChangeAttack attack = new PropertyChangeAttack();
        public readonly PropertyChangeHp hp = new PropertyChangeHp();
        public readonly PropertyChangeDef def = new PropertyChangeDef();
        public readonly PropertyChangeHeal heal = new PropertyChangeHeal();
        public readonly PropertyChangeTranscolor transcolor = new PropertyChangeTranscolor();
        public readonly PropertyChangeCellGenWeight cellGenWeight = new PropertyChangeCellGenWeight();
        public readonly PropertyChangeCellStoreSize cellStore = new PropertyChangeCellStoreSize();
        public readonly PropertyChangeSwitches switches = new PropertyChangeSwitches();

        public PlayerPropertyChangeMap()
        {
        }

        /// <summary>
        /// Resets every part, so percentages return to 100, weights and store size to 0, and the
        /// switches to false.
        /// </summary>
        public void Reset()
        {
            this.attack.Reset();
            this.hp.Reset();
            this.def.Reset();
            this.heal.Reset();
            this.transcolor.Reset();
            this.cellGenWeight.Reset();
            this.cellStore.Reset();
            this.switches.Reset();
        }
    }
}
