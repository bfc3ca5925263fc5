/*
 * Sells a count of one item id through an ItemSell message and reports the item id, count and
 * money that the reply returns. LocalDebugRun has an empty body.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;
using LANRAREL.Marshal;

namespace Dravonix
{
	public class TaskCardEquipSell : DravonixNetworkTaskBase
	{
		/// <summary>
		/// These fields are public, so the item id and count asked for can be read from the task
		/// itself.
		/// </summary>
		public int itemId;
		public int count;

        private GameData data = Bean<GameData>.Instance;

		public TaskCardEquipSell(int itemId, int count)
		{
			this.count = count;
			this.itemId = itemId;
		}

		public class Result
		{
			public int itemId;
			public int count;
			public int money;
		}

		public override void LocalDebugRun()
		{ }

		protected override void RemoteTaskBegin()
		{
			BeginCommit(TransactionType.ITEM_SELL);
            Send(new ItemSell
			{
				itemid = itemId,
				count = count,
			});
			EndCommit();
		}
		
        private void OnItemSell_Re(ItemSell_Re re)
		{
			Global.Assert(data.HasRole);

            // All three Result values come from the reply, not from the fields above.
            SetFinishAccept(new Result 
            {
				itemId = re.itemid,
				count= re.count,
				money = re.money
            });
		}		
	}
}
