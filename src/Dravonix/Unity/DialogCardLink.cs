/*
 * Plain argument objects for the card link dialog, plus converters that turn them into
 * GUIMainDialogCardLink.Cmd values. A card stone link request either names a stone id, which
 * selects the stone-id state, or carries a card id with owned and needed stone counts, in which
 * case no state is set. An equipment stone link carries only an item id.
 */
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

namespace Dravonix.Unity
{
    public class GUIDialogCardLinkShowCardStoneLink
    {
        public int stoneId;
        public int cardId;
        public int stoneNow;
        public int stoneNeed;

        public GUIDialogCardLinkShowCardStoneLink(int cardId, int stoneNow, int stoneNeed)
        {
            this.cardId = cardId;
            this.stoneNow = stoneNow;
            this.stoneNeed = stoneNeed;
        }

        /// <summary>
        /// Leaves cardId and the counts at 0; FormatShowCardStoneLink takes the stone-id branch for
        /// any positive stoneId.
        /// </summary>
        public GUIDialogCardLinkShowCardStoneLink(int stoneId)
        {
            this.stoneId = stoneId;
        }
    }

    public class GUIDialogCardLinkShowEquipStoneLink
    {
        public int itemId;

        public GUIDialogCardLinkShowEquipStoneLink(int itemId, int stoneNow, int stoneNeed)
        {
            this.itemId = itemId;
        }
    }

    public class UIDialogCardLinkCmd
    {
        public static GUIMainDialogCardLink.Cmd FormatShowCardStoneLink(GUIDialogCardLinkShowCardStoneLink cmd)
        {
            // A stoneId of 0 or less, as left by the three-argument constructor, chooses the card
            // branch.
            if (cmd.stoneId > 0)
            {
                return new GUIMainDialogCardLink.Cmd
                {
                    state = GUIMainDialogCardLink.SHOW_STATE.STATE_CARD_STONE_LINK_BY_STONE_ID,
                    stoneId = cmd.stoneId,
                };
            }
            else
            {
                return new GUIMainDialogCardLink.Cmd
                {
                    cardId = cmd.cardId,
                    stoneNow = cmd.stoneNow,
                    stoneNeed = cmd.stoneNeed
                };
            }
        }

        public static GUIMainDialogCardLink.Cmd FormatShowEquipStoneLink(GUIDialogCardLinkShowEquipStoneLink cmd)
        {
            return new GUIMainDialogCardLink.Cmd
            {
                state = GUIMainDialogCardLink.SHOW_STATE.STATE_EQUIP_STONE_LINK,
                itemId = cmd.itemId,
            };
        }
    }
}
