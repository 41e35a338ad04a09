namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>
    /// センサ情報
    /// </summary>
    public class SensorInfo
    {
        /// <summary>
        /// センサ名 255文字まで(末尾'\0'込み)
        /// </summary>
        public string Name
        {
            // At most 255 characters including the trailing NUL, so 254 usable.
            get;
            set;
        }

        /// <summary>
        /// センサモデル 31文字まで(末尾'\0'込み)
        /// </summary>
        public string Model
        {
            // At most 31 characters including the trailing NUL, so 30 usable.
            get;
            set;
        }

        /// <summary>
        /// MACアドレス
        /// </summary>
        public byte[] MacAddress = new byte[8];

        /// <summary>
        /// システムソフトバージョン
        /// </summary>
        public int[] SoftVersion = new int[3];

        /// <summary>
        /// IPアドレスエイリアス
        /// </summary>
        public byte[] IPAlias = new byte[4];

        /// <summary>
        /// 接続する度に設定した IPアドレス情報を使用するか？
        /// </summary>
        public int HoldIPAlias
        {
            // When set, the alias IP is applied on every connect.
            get;
            set;
        }

        /// <summary>
        /// IPアドレス
        /// </summary>
        public byte[] IPAddress = new byte[4];

        /// <summary>
        /// サブネットマスク
        /// </summary>
        public byte[] SubnetMask = new byte[4];

        /// <summary>
        /// Gateway
        /// </summary>
        public byte[] Gateway = new byte[4];

        /// <summary>
        /// ポート番号(倍長整数)
        /// </summary>
        public int PortNo
        {
            // An int port number.
            get;
            set;
        }

        /// <summary>
        /// 接続時にIPアドレスを設定するか
        /// </summary>
        public bool SetIPAtConnect
        {
            get;
            set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SensorInfo()
        {

        }
    }
}
