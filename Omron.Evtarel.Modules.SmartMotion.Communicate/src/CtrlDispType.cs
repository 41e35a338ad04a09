using System.Collections.Generic;

namespace Omron.Evtarel.Modules.SmartMotion.Communicate
{
    /// <summary>Specifies the unit type of VsWidgetUpdate.</summary>
    public enum RunMode
    {
        /// <section>
        /// <para>JA: [MNU]Menuを表示します。
        /// [LIVE]表示のリアルタイムモードになります。
        /// [FRZ]表示のフリーズモードされます。
        /// [LOG]以下の場合、自動的に∧に変わり、表示のロギングモードになります。[FRZ]から[LOG]手動(ソフトスイッチ)への切り替え
        /// [LIVE]から[LOG]画像ハードスイッチへの設定による切り替え(ただし、画像ハードスイッチ入力にFore Ground[LOG With SW＊OFF]≠[Q OFF]の時のみ)
        /// また、モードの表示は固定[RET]です。</para>
        /// <para>EN: Shows [MNU] menu.
        /// [LIVE] :  Switches to display real-time mode.
        /// [FRZ] : Switches to display freeze mode.
        /// [LOG] : When the following cases are applied, automatically changes to ∧ and logging mode is shown.
        /// Change from [FRZ] to [LOG] manual (soft switch).
        /// Change from [LIVE] to [LOG] image hard switch setting (However, only when [LOG With SW＊OFF] is not [Q-OFF]
        /// to image hard switch input Fore Ground.).
        /// For the mode, [RET] should stay as default.</para>
        /// </section>
        None,
        /// <summary>
        /// Members take implicit values from declaration order, starting at None = 0. Adding or
        /// reordering members changes the numbers stored or exchanged for every later member.
        /// </summary>
        Adjust,
        Run,
        Monitor,
        Stop,
        RemoteWithNoImage,
        SetupWithNoImage
    }

    /// <summary>Specifies the display option and image display amount.</summary>
    public enum DispImages
    {
        /// <summary>JA:測定画像 - 測定実行時の画像を表示 <para>EN:Measurement image - Displays image when the measurement runs</para></summary>
        Measure,
        /// <summary>JA:判定用切り出し画像(Color) - カラーの判定用切り出し画像を表示 <para>EN:Color measurement image - Displays color measurement image</para></summary>
        AllColor,
        /// <summary>JA:判定用切り出し画像(Select) - 選択中の抽出色の判定用切り出し画像を表示 <para>EN:Select measurement image - Displays select measurement image for the selected extraction color</para></summary>
        SelectColor,
        /// <summary>JA:抽出結果画像(所) - 選択中の抽出色の抽出結果画像を表示 <para>EN:Extraction result image - Displays extraction image for the selected extraction color</para></summary>
        BinaryColor
    }
    /// <summary>Specifies the display modes.</summary>
    public enum DispModes
    {
        /// <summary>
        /// <para>JA:リアルタイム表示(Keeps displaying the image when power-on)</para>
        /// <para>EN:Real-time display (Keeps displaying the image when power-on)</para>
        /// </summary>
        Through,
        /// <summary>
        /// <para>JA:撮像を停止して静止画像表示(Keeps displaying the latest image when power-on or when "Freeze" is pressed)</para>
        /// <para>EN:Displays still image by stopping the capture (Keeps displaying the latest image when power-on or when "Freeze" is pressed)</para>
        /// </summary>
        Freeze,
        /// <summary>
        /// <para>JA:ロギング画像表示(Keeps displaying the image after power-on, shows an image where first judgment was "NG" after execution or the latest image after judgment was OK)</para>
        /// <para>EN:Displays logging image  (Keeps displaying the image after power-on, shows an image where first judgment was "NG" after execution or the latest image after judgment was OK)</para>
        /// </summary>
        Logging,
        /// <summary>
        /// <para>JA:ファイル画像表示(Show selected file image)</para>
        /// <para>EN:Displays file image (Show selected file image)</para>
        /// </summary>
        File,
        /// <summary>
        /// <para>JA:新規画像表示(Displays an image after the first execution or the latest image after execution)</para>
        /// <para>EN:Displays new image (Displays an image after the first execution or the latest image after execution)</para>
        /// </summary>
        NewImage,
        /// <summary>
        /// <para>JA:NG画像表示(Keeps displaying the first NG image after execution)</para>
        /// <para>EN:Displays NG image (Keeps displaying the first NG image after execution)</para>
        /// </summary>
        NGImage
    }

    /// <summary>Specifies the scene mode for management control.</summary>
    public enum ControlSceneGroup
    {
        /// <summary>
        /// The values are explicit, so the members can be reordered without changing what each one
        /// means numerically.
        /// </summary>
        Measure = 0x00, //<para>JA:測定 - 測定を実行中のシーンモード <para>EN: Measurement - Scene mode while executing the measurement</para>
        Calibration = 0x01, //<para>JA:キャリブレーション - キャリブレーション設定実行中のシーンモード <para>EN: Calibration - Scene mode while executing calibration</para>
        ModelDictionary = 0x02  //<para>JA:辞書登録 - モデル辞書実行中のシーンモード <para>EN: Dictionary registration - Scene mode while executing the model dictionary</para>
    };

    /// <summary>Specifies the kind of item.</summary>
    public enum ItemKinds
    {
        /// <summary>
        /// Numbering starts at 1, so default(ItemKinds), which is 0, matches no named member. An
        /// unassigned field of this type can be detected by checking for 0.
        /// </summary>
        MeasureItem = 1, //0x01
        PrecedingItem = 2, //0x02
        OutputItem = 3, //0x03
        /// <summary>
        /// Values run 1 to 8 with no gaps, so a value outside that range is not a known kind.
        /// </summary>
        PosCompensation = 4, //0x04
        Calculation = 5, //0x05
        OutputData = 6, //0x06
        OutputFlexible = 7, //0x07
        OutputMemoryLink = 8 //0x08
    };

    /// <summary>Specifies the light measurement mode.</summary>
    public enum MeasureMode
    {
        /// <summary>
        /// The explicit values 0 to 3 fix each mode's number independently of declaration order.
        /// </summary>
        Through = 0,
        Display = 1,
        Continuous = 2,
        Freeze = 3
    };

    /// <summary>Specifies the display mode of adjust mode; the numbers are the sensor's indices (Through 0, Freeze 1).</summary>
    enum AdjustImageDisplayMode
    {
        /// <summary>Logging image: re-measures a logged image.</summary>
        RePrecorderImage = 2,
        /// <summary>File image: measures an image sent to the scene.</summary>
        InputImageToScene = 3
    };

    /// <summary>Specifies the processing unit whose info is read; the camera is unit 0 of the flow.</summary>
    public enum ProcUnitInfoKindsOption
    {
        Camera = 0
    };

    /// <summary>Specifies the measurement output setting.</summary>
    enum MeasureOut
    {
        Setting = 0,
        Measure = 1
    };




    /// <summary>Specifies the data type</summary>
    enum DataType
    {
        /// <summary>char type</summary>
        TYPE_CHAR = 0,
        /// <summary>int type</summary>
        TYPE_INT = 1,
        /// <summary>double type</summary>
        TYPE_DOUBLE = 2,
        /// <summary>variable type</summary>
        TYPE_VAR = 3,
        /// <summary>IP address type</summary>
        TYPE_IPADDRESS = 4,
        /// <summary>TCHAR type</summary>
        TYPE_TCHAR = 5,
    };
}
