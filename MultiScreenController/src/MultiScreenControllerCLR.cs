/*
 * Wraps the engine for a UI. Startup stores the display size, holds three callback delegates with
 * GCHandles, registers them and starts the engine, after which the engine drives this object.
 * UpdateDisplay turns each engine frame into a new Bitmap and raises UpdatePictureEvent.
 * GetDispData and SetControlMode update fields and raise PropertyChanged for binding. Pointer and
 * key input from the view is packed into HMI messages sent to the engine, and
 * ReleaseDelegateHandles, reached through Dispose, frees the callback handles.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MultiScreenController
{
    public unsafe delegate void UpdateDisplayEventDelegate(void** bmp);
    public delegate void GetDispDataEventDelegate(int totalJudge);
    public delegate void ControlModeChangedEventDelegate(int mode);

    public class MultiScreenControllerCLR : INotifyPropertyChanged
    {
        private Image displayImage_;
        private int totalJudge_;
        private int controlMode_;
        private GCHandle updateDisplayDelegateHandle_;
        private GCHandle getDispDataDelegateHandle_;
        private GCHandle controlModeChangedDelegateHandle_;
        UpdateDisplayEventDelegate updateDisplayNativeCallback_;
        GetDispDataEventDelegate getDispDataNativeCallback_;
        ControlModeChangedEventDelegate controlModeChangedNativeCallback_;
        uint dispSizeX;
        uint dispSizeY;
        int measureDispCount_;

        /// <summary>
        /// IsAllocated guards each Free, since freeing an unallocated GCHandle throws. This lets
        /// the method run before Startup or a second time without error.
        /// </summary>
        private void ReleaseDelegateHandles()
        {
            //dispose unmanaged resources
            if (updateDisplayDelegateHandle_.IsAllocated)
            {
                updateDisplayDelegateHandle_.Free();
            }
            if (getDispDataDelegateHandle_.IsAllocated)
            {
                getDispDataDelegateHandle_.Free();
            }
            if (controlModeChangedDelegateHandle_.IsAllocated)
            {
                controlModeChangedDelegateHandle_.Free();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseDelegateHandles();
        }

        // マルチ画面を起動する
        public void Startup(int width, int height)
        {
            // Kept in fields because UpdateDisplay sizes every frame from them.
            dispSizeX = (uint)width;
            dispSizeY = (uint)height;

            // The callbacks are kept alive by the handles that ReleaseDelegateHandles frees,
            // since the engine calls them from its own thread for as long as it runs.
            unsafe
            {
                updateDisplayNativeCallback_ = new UpdateDisplayEventDelegate(UpdateDisplay);
            }
            getDispDataNativeCallback_ = new GetDispDataEventDelegate(GetDispData);
            controlModeChangedNativeCallback_ = new ControlModeChangedEventDelegate(SetControlMode);
            updateDisplayDelegateHandle_ = GCHandle.Alloc(updateDisplayNativeCallback_);
            getDispDataDelegateHandle_ = GCHandle.Alloc(getDispDataNativeCallback_);
            controlModeChangedDelegateHandle_ = GCHandle.Alloc(controlModeChangedNativeCallback_);

            // The engine receives the callbacks, its resolution and layer setup, all before
            // StartUp runs.
            Module1.RegisterEngineCallbacks(updateDisplayNativeCallback_, getDispDataNativeCallback_, controlModeChangedNativeCallback_);
            Module1.SetLcdResolution(dispSizeX, dispSizeY);
            Module1.InitialLayerControll(dispSizeX, dispSizeY);
            Module1.StartUp();
        }

        // エンジンのフレーム(32bitトップダウン)をBitmapにして通知する
        private unsafe void UpdateDisplay(void** bmp)
        {
            // A fresh Bitmap is built for each frame and handed to the event's subscribers, and
            // this method keeps no reference to it.
            Bitmap frame = new Bitmap((int)dispSizeX, (int)dispSizeY, PixelFormat.Format32bppRgb);
            BitmapData bits = frame.LockBits(new Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
            for (int y = 0; y < frame.Height; y++)
            {
                // *bmp is read as tightly packed rows of width*4 bytes, while the Bitmap's Stride
                // may differ, so rows are copied one at a time. For width 800, source row 2 starts
                // at byte 6400 and the destination row at 2*Stride.
                System.Buffer.MemoryCopy((byte*)*bmp + y * frame.Width * 4, (byte*)bits.Scan0 + y * bits.Stride, bits.Stride, frame.Width * 4);
            }
            frame.UnlockBits(bits);
            if (UpdatePictureEvent != null)
            {
                UpdatePictureEvent(frame);
            }
        }

        // マルチ画面の画像をセット/取得するプロパティ
        public Image DisplayImage
        {
            set { displayImage_ = value; }
            get { return displayImage_; }
        }

        // プロパティが更新されたときに呼び出す
        public void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // マルチ画面の描画関数
        public void UpdatePicture(Bitmap bmp)
        {
            // Stores the bitmap and raises PropertyChanged for DisplayImage, so bindings on that
            // property see the new frame.
            DisplayImage = bmp;
            OnPropertyChanged("DisplayImage");
        }

        // DispDataの取得関数
        public void GetDispData(int totalJudge)
        {
            // MeasureDispCount has no setter, so this increment is the only way it changes. Both
            // notifications are raised after the fields are updated.
            ++measureDispCount_;
            TotalJudge = totalJudge;
            OnPropertyChanged("TotalJudge");
            OnPropertyChanged("MeasureDispCount");
        }

        // ControlModeの設定
        public void SetControlMode(int mode)
        {
            // The ControlMode and TotalJudge setters raise no notification themselves, so only
            // these callback methods reach bound views.
            ControlMode = mode;
            OnPropertyChanged("ControlMode");
        }


        // TotalJudgeを取得/セットするプロパティ
        public int TotalJudge
        {
            get { return totalJudge_; }
            set { totalJudge_ = value; }
        }

        public int MeasureDispCount
        {
            get { return measureDispCount_; }
        }

        // ControlModeを取得/セットするプロパティ
        public int ControlMode
        {
            get { return controlMode_; }
            set { controlMode_ = value; }
        }

        public event UpdatePictureEventDelegate UpdatePictureEvent;

        public virtual event PropertyChangedEventHandler PropertyChanged;

        public delegate void UpdatePictureEventDelegate(Bitmap bmp);

        //画面を選択したとき
        public unsafe void pbxMultiScreen_MouseDown(int positionX, int positionY)
        {
            // x goes in the low 16 bits and y in the bits above it. For x=100 and y=50 this gives
            // 50*65536+100 = 3276900, which is sent as the message value.
            int posXY = positionX + (positionY << 16);
            Module1.SendHmiMessage(6, 0, 0x6901, 0, null, (uint)posXY);
        }

        //画面を離した時の位置
        public unsafe void pbxMultiScreen_MouseUp(int positionX, int positionY)
        {
            int posXY = positionX + (positionY << 16);
            Module1.SendHmiMessage(6, 0, 0x6902, 0, null, (uint)posXY);
        }

        //指をタッチパネルの上で動かしているとき
        public unsafe void pbxMultiScreen_MouseMove(int positionX, int positionY)
        {
            int posXY = positionX + (positionY << 16);
            Module1.SendHmiMessage(6, 0, 0x6904, 0, null, (uint)posXY);
        }


        public unsafe void pbxMultiScreen_KeyDown(int keyCode)
        {
            // The key code is sent unpacked as the value, to the same target 6 as the pointer
            // messages.
            Module1.SendHmiMessage(6, 0, 0x6903, 0, null, (uint)keyCode);
        }

    }


}
