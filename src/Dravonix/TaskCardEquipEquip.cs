/*
 * Equips an item onto a card at a given slot index. The card serial is converted to the network
 * card id and sent with the item id and index in one ItemEquip message. The reply's card is then
 * converted back into a DataCard. LocalDebugRun has an empty body.
 */
using LANRAREL;
using LANRAREL.Realm;
using LANRAREL.Realm.Data;
using LANRAREL.Marshal;

namespace Dravonix
{
	public class TaskCardEquipEquip : DravonixNetworkTaskBase
	{
		private long baseCardSerial;
		private int itemId;
		private int index;
        /// <summary>
        /// Shared game data is taken once when the task is built; it is used only to assert that a
        /// role exists when the reply arrives.
        /// </summary>
        private GameData data = Bean<GameData>.Instance;

		public TaskCardEquipEquip(long baseCardSerial, int index, int itemId)
		{
			this.baseCardSerial = baseCardSerial;
			this.index = index;
			this.itemId = itemId;
		}

		public class Result
		{
			public long baseCardSerial;
			public DataCard equiped;
			public int itemId;
		}

		public override void LocalDebugRun()
		{ }

		protected override void RemoteTaskBegin()
		{
		    // The serial must map to a network id; the assert fires before BeginCommit when it
		    // does not.
		    var gCardId = NetDataUtil.ToGCardId(baseCardSerial);
		    Global.Assert(gCardId != null);
			BeginCommit(TransactionType.EQUIP_EQUIP);
            Send(new ItemEquip
			{
				id = gCardId,
				itemid = itemId,
				index = index,
			});
			EndCommit();
		}

		private void OnItemEquip_Re(ItemEquip_Re re)
		{
			Global.Assert(data.HasRole);
            var dataCard = NetDataUtil.ToCard(re.card);

            // The Result pairs the serial this task was built with and the updated card from the
            // reply, plus the item id the reply carries.
            SetFinishAccept(new Result 
            {
				baseCardSerial = baseCardSerial,
				equiped = dataCard,
				itemId = re.itemid,
            });
		}
	}
}
