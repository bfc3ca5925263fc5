/*
 * Forges an item by id: one ItemForge message goes out, and the reply is converted into the forged
 * item, the money spent and the list of items consumed. LocalDebugRun has an empty body.
 */
using LANRAREL;
using System.Collections.Generic;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;
using LANRAREL.Marshal;

namespace Dravonix
{
	public class TaskCardEquipForge : DravonixNetworkTaskBase
	{
		private int itemId;

        private GameData data = Bean<GameData>.Instance;

		public TaskCardEquipForge(int itemId)
		{
			this.itemId = itemId;
		}

		public class Result
		{
			/// <summary>
			/// These defaults let a fresh Result hold zero cost, an empty item and no consumed
			/// items before the reply fills them.
			/// </summary>
			public int costMoney = 0;
			public DataItem item = new DataItem();
			public List<DataItem> costItems = new List<DataItem>();
		}

		public override void LocalDebugRun()
		{ }

		protected override void RemoteTaskBegin()
		{
			BeginCommit(TransactionType.EQUIP_FORGE);
            Send(new ItemForge
			{
				itemid = itemId,
			});
			EndCommit();
		}
		
        private void OnItemForge_Re(ItemForge_Re re)
		{
			Global.Assert(data.HasRole);
			var result = new Result();
			result.costMoney = re.money;
			result.item = NetDataUtil.ToItem(re.item);
			// Each consumed item is converted in the reply's order, and an empty costitems list
			// leaves costItems empty.
			foreach (var cost_item in re.costitems)
			{
				result.costItems.Add(NetDataUtil.ToItem(cost_item));
			}
            SetFinishAccept(result);
		}
	}
}
