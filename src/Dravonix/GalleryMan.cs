using System.Collections.Generic;
using System.Linq;

namespace Dravonix
{
    /// <summary>
    /// The card gallery's state (GameData.net.cardgallery) from the role's cards, and the claim of
    /// a complete group's award.
    /// </summary>
    public class GalleryMan : Bean<GalleryMan>
    {
        /// <summary>
        /// The retcode of a claim that is not sent: the group is not complete, its award is
        /// claimed, or a claim of it is on its way. The server would refuse it with a notice, and
        /// a notice during the task reboots the game.
        /// </summary>
        public const int RETCODE_CANNOT_CLAIM = -2;

        private readonly HashSet<int> claiming = new HashSet<int>();

        /// <summary>
        /// The gallery follows every change of the role's cards.
        /// </summary>
        public override void OnInit()
        {
            Bean<CardMan>.Instance.OnCardChange += Refresh;
        }

        public void Refresh()
        {
            DataNet net = Bean<GameData>.Instance.net;
            net.cardgallery.Refresh(net.card.Cards);
        }

        /// <summary>
        /// Whether the role has every card of the group and has not claimed its award.
        /// </summary>
        public bool CanClaimAward(ConfGallery group)
        {
            DataCardGallery gallery = Bean<GameData>.Instance.net.cardgallery;
            return gallery.GetAwardState(group.id) != DataCardGallery.CardGalleryAwardState.Got
                && group.members.All(id => gallery.GetState(id) == DataCardGallery.CardGalleryState.Got);
        }

        /// <summary>
        /// On accept the award's cash, money, friend points, items and cards go to the role and
        /// the group is marked claimed.
        /// </summary>
        public WaitResult<CommitResult> CommitGalleryAward(int groupId)
        {
            ConfGallery group;
            if (!Config.gallerys.TryGetValue(groupId, out group) || !CanClaimAward(group) || !claiming.Add(groupId))
            {
                return WaitResult<CommitResult>.CreateFinished(new CommitResult { type = CommitResult.Type.Reject, retcode = RETCODE_CANNOT_CLAIM });
            }
            WaitResult<CommitResult> wait = Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskGalleryAward.Result>(new TaskGalleryAward(groupId), r =>
            {
                DataNet net = Bean<GameData>.Instance.net;
                net.role.cash += r.cash;
                net.role.money += r.money;
                net.role.friendpoint += r.friendpoint;
                foreach (DataItem item in r.items)
                {
                    DataItem stack;
                    if (net.items.items.TryGetValue(item.id, out stack))
                    {
                        stack.count += item.count;
                    }
                    else
                    {
                        net.items.items[item.id] = item;
                    }
                }
                foreach (DataCard card in r.cards)
                {
                    net.card.cards[card.serial] = card;
                    net.card.nextserial = System.Math.Max(net.card.nextserial, card.serial + 1);
                }
                net.cardgallery.SetAwardGot(r.group);
                Refresh();
                if (r.cards.Count > 0)
                {
                    Bean<CardMan>.Instance.BroadCastChangeEvent();
                }
            }, null);
            wait.OnFinish(result => claiming.Remove(groupId));
            return wait;
        }
    }
}
