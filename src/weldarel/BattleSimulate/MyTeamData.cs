/*
 * Lazily created shared holder for battleData: getInstance builds it on the first call, and
 * resetData clears it so the next call gets a fresh instance with battleData null.
 */
using pbmethod;

namespace weldarel.BattleSimulate
{
    class MyTeamData
    {
        public BattleData battleData;
        public static MyTeamData instance = null;
        public static MyTeamData getInstance()
        {
            if (instance == null)
            {
                instance = new MyTeamData();
            }
            return instance;
        }

        public static void resetData()
        {
            instance = null;
        }
    }
}
