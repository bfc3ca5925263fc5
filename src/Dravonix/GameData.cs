namespace Dravonix
{
    /// <summary>
    /// The game's save: what only this device keeps (local, localchange, localfight, settings) and
    /// the copy of the server's data (net).
    /// </summary>
    public class GameData
    {
        public bool hasRole;
        public DataLocal local = new DataLocal();
        public DataLocalChange localchange = new DataLocalChange();
        public DataLocalFight localfight = new DataLocalFight();
        public DataNet net = new DataNet();
        public DataSettings settings = new DataSettings();

        public bool HasRole
        {
            get { return hasRole; }
        }
    }

    /// <summary>
    /// Which fight was going on; kept in its own file, so it outlives a broken save.
    /// </summary>
    public class DataLocalFightInfo
    {
        public int dungeonid;
        public int fightid;
    }
}
