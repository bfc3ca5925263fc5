/*
 * Claims the award for a gallery group through a MuchAward message with category 3 and the group
 * id as its value. The reply's currency amounts, cards and items fill the Result. Offline, it
 * returns only the group id, with every amount zero and empty lists.
 */
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Marshal;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;

namespace Dravonix
{
	public class TaskGalleryAward : DravonixNetworkTaskBase
	{
	    private int groupId;

	    public TaskGalleryAward(int id)
	    {
	        groupId = id;
	    }

		public class Result
		{
			public int group = 0;
			public int cash = 0;
			public int money = 0;
			public int friendpoint = 0;
			public readonly List<DataCard> cards = new List<DataCard>();
			public readonly List<DataItem> items = new List<DataItem>();
		}

		public override void LocalDebugRun()
		{
		    SetFinishAccept(new Result
		    {
		        group = groupId
		    });
		}

		protected override void RemoteTaskBegin()
		{
			BeginCommit(TransactionType.MUCH_AWARD);
			// The category is fixed at 3 for this task, and value carries the group id.
			var send = new MuchAward()
			{
				category = 3,
				value = groupId
			};
			Send(send);
			EndCommit();
		}

		protected void OnMuchAward_Re(MuchAward_Re p)
		{
			var result = new Result();
			// group is taken from the reply's value, not from the id this task sent.
			result.group = p.value;
			result.cash = p.cash;
			result.money = p.money;
			result.friendpoint = p.friendpoint;
			foreach (var c in p.cards)
			{
				result.cards.Add(NetDataUtil.ToCard(c));
			}
			foreach (var i in p.items)
			{
				result.items.Add(NetDataUtil.ToItem(i));
			}
			SetFinishAccept(result);
		}
	}
}
