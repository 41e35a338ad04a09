namespace Omron.FQ_Control
{
    /// <summary>
    /// 接続モード
    /// </summary>
    enum ConnectionMode : int
    {
        /// <summary>
        /// ローカル
        /// </summary>
        Local = 0,

        /// <summary>
        /// リモート
        /// </summary>
        Remote
    }

    /// <summary>
    /// コンポーネント接続メソッド戻り値
    /// </summary>
    public enum ConnectionState : int
    {
        /// <summary>
        /// コンポーネント接続成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// コンポーネント初期化失敗
        /// </summary>
        DirectoryNotFoundError,

        /// <summary>
        /// コンポーネント初期化失敗
        /// </summary>
        DllNotFoundError,

        /// <summary>
        /// コンポーネント初期化失敗
        /// </summary>
        InvalidArgumentError,
    }

    /// <summary>
    /// ユニット区分
    /// </summary>
    public enum ITEM_KIND : int
    {
        /// <summary>
        /// 入力ユニット
        /// </summary>
        ITEM_CAMERA = 0,

        /// <summary>
        /// ツールシーケンスユニット
        /// </summary>
        ITEM_COMPENSATION,

        /// <summary>
        /// 計測ユニット
        /// </summary>
        ITEM_MEASURE,

        /// <summary>
        /// 出力ユニット
        /// </summary>
        ITEM_OUTPUT
    }

    /// <summary>
    /// Runモード 画像表示モード
    /// </summary>
    public enum UPDATE_IMAGE_RUN
    {
        /// <summary>
        ///直近を表示
        /// </summary>
        LATEST = 0,

        /// <summary>
        ///直近NGを表示
        /// </summary>
        LAST_NG,
    }

    /// <summary>
    /// セットアップモード 画像表示モード
    /// </summary>
    public enum UPDATE_IMAGE_SETUP
    {
        /// <summary>
        ///フリーズ
        /// </summary>
        FREEZE = 0,

        /// <summary>
        ///スルー
        /// </summary>
        THROUGH,
    }

    /// <summary>
    /// 小数点区切り文字設定
    /// </summary>
    public enum DecimalPoint : int
    {
        /// <summary>
        /// なし
        /// </summary>
        None = 0,

        /// <summary>
        /// カンマ
        /// </summary>
        Comma = 1,

        /// <summary>
        /// ピリオド
        /// </summary>
        Period = 2,
    }

    /// <summary>
    /// データ区切り文字設定
    /// </summary>
    public enum Delimiter : int
    {
        /// <summary>
        /// コントロールなし
        /// </summary>
        None = 0,

        /// <summary>
        /// カンマ
        /// </summary>
        Comma = 1,

        /// <summary>
        /// タブ
        /// </summary>
        Tab = 2,

        /// <summary>
        /// スペース
        /// </summary>
        Space = 3,

        /// <summary>
        /// コロン
        /// </summary>
        Colon = 4,

        /// <summary>
        /// セミコロン
        /// </summary>
        SemiColon = 5,

        /// <summary>
        /// 改行(CR)
        /// </summary>
        CR = 6,

        /// <summary>
        /// 改行(CR+LF)
        /// </summary>
        CRLF = 7,
    }
}
