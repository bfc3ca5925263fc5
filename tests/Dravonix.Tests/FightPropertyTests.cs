/*
 * Unit tests of the fight's property-change maps, built directly without a fight. They check how
 * repeated changes combine: monster percentages multiply and constants add. They also check that a
 * colour mask spreads player multipliers, that transcolor grants keep their highest rate, and that
 * drop weights are stored per type and per state. Reset and ResetToDefault must bring back the
 * defaults, 100 for rates and 0 for constants. The tracker test checks that End compares against
 * the snapshot taken by Begin.
 */
using System.Collections.Generic;
using Dravonix;
using Xunit;

namespace Dravonix.Tests
{
    public class FightPropertyTests
    {
        [Fact]
        public void MonsterPercentagesMultiplyAndConstantsAdd()
        {
            var map = new MonsterPropertyChangeMap();
            // Percentages multiply: 100 × 150% × 50% = 75, not 150 + 50.
            map.ChangeProperty(MonsterPropertyChangeType.MONSTER_PROP_ATK_PERCENTAGE, 150);
            map.ChangeProperty(MonsterPropertyChangeType.MONSTER_PROP_ATK_PERCENTAGE, 50);
            // Constants add: 5 + (−2) = 3.
            map.ChangeProperty(MonsterPropertyChangeType.MONSTER_PROP_DEF_CONST, 5);
            map.ChangeProperty(MonsterPropertyChangeType.MONSTER_PROP_DEF_CONST, -2);
            Assert.Equal(75, map.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_ATK_PERCENTAGE));
            Assert.Equal(3, map.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_DEF_CONST));
            map.ResetToDefault();
            Assert.Equal(100, map.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_ATK_PERCENTAGE));
            Assert.Equal(0, map.GetProperty(MonsterPropertyChangeType.MONSTER_PROP_DEF_CONST));
        }

        [Fact]
        public void PlayerMultipliersScaleEveryColourInTheMask()
        {
            var map = new PlayerPropertyChangeMap();
            // The Red|Blue mask scales both colours to 200; green keeps the default 100, and iron
            // reads 0.
            map.attack.MultiplyAtk((int)(CellType.CELL_TYPE_RED | CellType.CELL_TYPE_BLUE), 200);
            map.heal.MultiplyHeal((int)CellType.CELL_TYPE_LIFE, 50);
            Assert.Equal(200, map.attack.GetAtk(CellType.CELL_TYPE_RED));
            Assert.Equal(200, map.attack.GetAtk(CellType.CELL_TYPE_BLUE));
            Assert.Equal(100, map.attack.GetAtk(CellType.CELL_TYPE_GREEN));
            Assert.Equal(0, map.attack.GetAtk(CellType.CELL_TYPE_IRON));
            Assert.Equal(50, map.heal.GetHeal(CellType.CELL_TYPE_LIFE));
            map.Reset();
            Assert.Equal(100, map.attack.GetAtk(CellType.CELL_TYPE_RED));
            Assert.Equal(100, map.heal.GetHeal(CellType.CELL_TYPE_LIFE));

            // A mask of every type reaches match-any too.
            foreach (PropertyChangeType property in new[] { PropertyChangeType.PROPERTY_CHANGE_ATK, PropertyChangeType.PROPERTY_CHANGE_HP, PropertyChangeType.PROPERTY_CHANGE_DEF, PropertyChangeType.PROPERTY_CHANGE_HEAL })
            {
                new ConfBuffEffectChangeProperty { property = property, cell_type = CellType.CELL_TYPE_ANY, value = 150 }.Apply(map, null);
            }
            CellType any = CellType.CELL_TYPE_MACTH_ANY_ATTACK;
            // All four getters must give 150 for match-any attack.
            Assert.Equal(new[] { 150, 150, 150, 150 }, new[] { map.attack.GetAtk(any), map.hp.GetHp(any), map.def.GetDef(any), map.heal.GetHeal(any) });
        }

        [Fact]
        public void TranscolorGrantsKeepTheHighestRateUntilReset()
        {
            var map = new PlayerPropertyChangeMap();
            var t = map.transcolor;
            // By default match-any attack converts fully (100) to green, and red converts nothing.
            Assert.Equal(100, t.GetTranscolorBase(CellType.CELL_TYPE_MACTH_ANY_ATTACK, CellType.CELL_TYPE_GREEN));
            Assert.Equal(0, t.GetTranscolorBase(CellType.CELL_TYPE_RED, CellType.CELL_TYPE_GREEN));

            t.SetTranscolor((int)CellType.CELL_TYPE_RED, (int)CellType.CELL_TYPE_GREEN, 80);
            // A later grant of 30 does not replace the higher 80.
            t.SetTranscolor((int)CellType.CELL_TYPE_RED, (int)CellType.CELL_TYPE_GREEN, 30);
            Assert.Equal(80, t.GetTranscolorBase(CellType.CELL_TYPE_RED, CellType.CELL_TYPE_GREEN));
            var fed = new List<CellType>();
            // The list starts with red itself and then green, the colour red now feeds.
            t.GetTranscolors(fed, CellType.CELL_TYPE_RED);
            Assert.Equal(new[] { CellType.CELL_TYPE_RED, CellType.CELL_TYPE_GREEN }, fed);

            // Disabling green's attack brings the red-to-green rate down to 0.
            t.SetAttackEnabled((int)CellType.CELL_TYPE_GREEN, false);
            Assert.Equal(0, t.GetTranscolorBase(CellType.CELL_TYPE_RED, CellType.CELL_TYPE_GREEN));

            // Reset drops the grant and brings back match-any's default of 100; red to match-any
            // stays 0.
            map.Reset();
            Assert.Equal(0, t.GetTranscolorBase(CellType.CELL_TYPE_RED, CellType.CELL_TYPE_GREEN));
            Assert.Equal(100, t.GetTranscolorBase(CellType.CELL_TYPE_MACTH_ANY_ATTACK, CellType.CELL_TYPE_GREEN));
            Assert.Equal(0, t.GetTranscolorBase(CellType.CELL_TYPE_RED, CellType.CELL_TYPE_MACTH_ANY_ATTACK));
        }

        [Fact]
        public void DropWeightsAddPerTypeAndState()
        {
            var w = new PlayerPropertyChangeMap().cellGenWeight;
            // An ANY_5_COLOR weight of 3 reaches purple but not life.
            w.AddTypeWeight(CellType.CELL_TYPE_ANY_5_COLOR, 3);
            w.AddStateWeight(CellType.CELL_TYPE_IRON, CellState.CELL_STATE_GOLD, 4);
            // Iron with gold reads back 4, while iron with locked reads back 0 despite the 9
            // added.
            w.AddStateWeight(CellType.CELL_TYPE_IRON, CellState.CELL_STATE_LOCKED, 9);
            Assert.Equal(3, w.GetTypeWeight(CellType.CELL_TYPE_PURPLE));
            Assert.Equal(0, w.GetTypeWeight(CellType.CELL_TYPE_LIFE));
            Assert.Equal(4, w.GetStateWeight(CellType.CELL_TYPE_IRON, CellState.CELL_STATE_GOLD));
            Assert.Equal(0, w.GetStateWeight(CellType.CELL_TYPE_IRON, CellState.CELL_STATE_LOCKED));
        }

        [Fact]
        public void TrackerReportsAChangedDropSwitch()
        {
            var map = new PlayerPropertyChangeMap();
            var tracker = new PlayerPropertyChangeTracker();
            tracker.Begin(map);
            // With nothing changed End reports None; after DisableDrop is set, End reports it
            // against the same Begin snapshot.
            Assert.Equal(PlayerPropertyChangeTracker.Changed.None, tracker.End(map));
            map.switches.DisableDrop = true;
            Assert.Equal(PlayerPropertyChangeTracker.Changed.DisableDrop, tracker.End(map));
        }
    }
}
