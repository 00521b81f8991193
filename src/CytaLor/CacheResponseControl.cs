using ExitGames.Client.Photon;

namespace CytaLor
{
    /// <summary>The room reply received in the lobby, kept until the room screen is up to replay it.</summary>
    public class CacheResponseControl
    {
        private static CacheResponseControl instance;

        public OperationResponse normalInfo;
        public OperationResponse battleInfo;
        public OperationResponse viewerInfo;

        public static CacheResponseControl GetInstance()
        {
            if (instance == null)
            {
                instance = new CacheResponseControl();
            }
            return instance;
        }
    }
}
