/*
 * Request objects for the equipment info dialog, each holding the ids that one view needs,
 * together with UIDialogEquipInfoCmd, whose static methods copy them into
 * GUIMainDialogEquipInfo.Cmd values. Each sale request maps to its own STATUS_STATE. The formula
 * request sets no state and instead carries the related card serial, the equipment index and
 * whether the item is equipped.
 */
namespace Dravonix.Unity
{
    public class GUIDialogEquipInfoShowEquipFormula
    {
        public int itemId;
        public bool hasEquiped;
        public long relatedCardSerial;
        public int equipIndex;
        public GUIDialogEquipInfoShowEquipFormula(int itemId, long relatedCardSerial, int equipIndex, bool hasEquiped)
        {
            this.itemId = itemId;
            this.hasEquiped = hasEquiped;
            this.relatedCardSerial = relatedCardSerial;
            this.equipIndex = equipIndex;
        }
    }

    public class GUIDialogEquipInfoShowSoulStoneSale
    {
        /// <summary>
        /// FormatShowSoulStoneSale passes this stone id on in the command's itemId field.
        /// </summary>
        public int stoneId;

        public GUIDialogEquipInfoShowSoulStoneSale(int stoneId)
        {
            this.stoneId = stoneId;
        }
    }

    public class GUIDialogEquipInfoShowEquipStoneSale
    {
        public int itemId;

        public GUIDialogEquipInfoShowEquipStoneSale(int itemId)
        {
            this.itemId = itemId;
        }
    }

    public class GUIDialogEquipInfoShowSaleConfirm
    {
        public int itemId;

        public GUIDialogEquipInfoShowSaleConfirm(int itemId)
        {
            this.itemId = itemId;
        }
    }

    public class GUIDialogEquipInfoShowEquipSale
    {
        public int itemId;

        public GUIDialogEquipInfoShowEquipSale(int itemId)
        {
            this.itemId = itemId;
        }
    }

    public class UIDialogEquipInfoCmd
    {
        /// <summary>
        /// Copies all four request fields; state is left as Cmd initialises it.
        /// </summary>
        public static GUIMainDialogEquipInfo.Cmd FormatShowEquipFormula(GUIDialogEquipInfoShowEquipFormula cmd)
        {
            return new GUIMainDialogEquipInfo.Cmd
            {
                itemId = cmd.itemId,
                relatedCardSerial = cmd.relatedCardSerial,
                hasEquiped = cmd.hasEquiped,
                equipIndex = cmd.equipIndex
            };
        }

        /// <summary>
        /// The stone id is stored in itemId, the same field the other sale states use.
        /// </summary>
        public static GUIMainDialogEquipInfo.Cmd FormatShowSoulStoneSale(GUIDialogEquipInfoShowSoulStoneSale cmd)
        {
            return new GUIMainDialogEquipInfo.Cmd
            {
                state = GUIMainDialogEquipInfo.STATUS_STATE.STATE_SOUL_STONE_SALE,
                itemId = cmd.stoneId
            };
        }

        public static GUIMainDialogEquipInfo.Cmd FormatShowEquipStoneSale(GUIDialogEquipInfoShowEquipStoneSale cmd)
        {
            return new GUIMainDialogEquipInfo.Cmd
            {
                state = GUIMainDialogEquipInfo.STATUS_STATE.STATE_EQUIP_STONE_SALE,
                itemId = cmd.itemId
            };
        }

        public static GUIMainDialogEquipInfo.Cmd FormatShowSaleConfirm(GUIDialogEquipInfoShowSaleConfirm cmd)
        {
            return new GUIMainDialogEquipInfo.Cmd
            {
                state = GUIMainDialogEquipInfo.STATUS_STATE.STATE_SALE_CONFIRM,
                itemId = cmd.itemId
            };
        }

        public static GUIMainDialogEquipInfo.Cmd FormatShowEquipSale(GUIDialogEquipInfoShowEquipSale cmd)
        {
            return new GUIMainDialogEquipInfo.Cmd
            {
                state = GUIMainDialogEquipInfo.STATUS_STATE.STATE_EQUIP_SALE,
                itemId = cmd.itemId
            };
        }
    }
}
