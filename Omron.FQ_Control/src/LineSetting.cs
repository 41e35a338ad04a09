/*
 * Holds the drawing and data-source settings of one trend graph line: visibility, RGB colour,
 * width, and the unit kind, unit number, data number and multi-data number whose values it plots.
 * Each setter does nothing when the value is unchanged or out of range, so a rejected value is
 * dropped silently with no error. Accepted changes to visibility, colour or width raise
 * UpdateTrendGraph, while changes to the data-source fields raise UpdateTrendData. A new ItemNo is
 * stored only when a CheckApplyItemNo handler is subscribed and approves it for the current
 * ItemKind.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Omron.FQ_Control
{
    public class LINESETTING
    {
        /// <summary>
        /// Only 0 or 1 is accepted, and the constructor treats 0 as hidden.
        /// </summary>
        private int graphVisible; //表示
        /// <summary>
        /// Colour is kept as three separate components, so any alpha in an assigned Color is not
        /// stored.
        /// </summary>
        private int lineColorR;   //赤
        private int lineColorG;   //緑
        private int lineColorB;   //青
        private int lineWidth;    //太さ
        private ITEM_KIND itemKind; //ユニット区分

        private int itemNo;       //ユニット番号
        private int dataNo;       //データ番号
        private int multiDataNo;  //マルチデータNo


        //デリゲート登録用
        internal delegate void UpdateTrendGraphEventHandler();     //描画更新
        internal delegate void UpdateTrendDataEventHandler();      //計測値エリア更新
        internal delegate bool CheckApplyItemNoEventHandler(ITEM_KIND itemKind , int newItemNo);  //適応済ユニットNoチェック


        //イベント登録
        internal event UpdateTrendGraphEventHandler UpdateTrendGraph;      //描画更新
        internal event UpdateTrendDataEventHandler UpdateTrendData;        //計測値エリア更新
        internal event CheckApplyItemNoEventHandler CheckApplyItemNo;      //適応済ユニットNoチェック


        /// <summary>
        /// This runs before any handler can subscribe, so no events fire here. Because the fields
        /// start at zero, only LineColor (R goes from 0 to 255) and LineWidth (0 to 1) actually
        /// change. ItemNo = 0 equals the default, so the approval check is not reached.
        /// </summary>
        public LINESETTING()
        {
            GraphVisible = 0;  //非表示
            LineColor = Color.FromArgb(0xFF, 0, 0);   //赤
            LineWidth = 1;
            ItemKind = ITEM_KIND.ITEM_CAMERA;
            ItemNo = 0;
            DataNo = 0;
            MultiDataNo = 0;
        }



        //表示/非表示
        public int GraphVisible
        {
            get
            {
                return graphVisible;
            }
            set
            {
                if (value != graphVisible)
                {
                    if (value == 0 || value == 1)
                    {
                        graphVisible = value;
                        if (UpdateTrendGraph != null)
                            UpdateTrendGraph();
                    }
                }
            }
        }

        //色
        public Color LineColor
        {
            get
            {
                // Builds a new opaque Color from the stored components on each call, so the
                // returned alpha is always 255.
                return Color.FromArgb(lineColorR, lineColorG, lineColorB);
            }
            set
            {
                // Only RGB is compared, so assigning a colour that differs only in alpha stores
                // nothing and raises no UpdateTrendGraph.
                if (value.R != lineColorR || value.G != lineColorG || value.B != lineColorB)
                {
                    if (value.R >= 0 && value.R <= 255 && value.G >= 0 && value.G <= 255 && value.B >= 0 && value.B <= 255)
                    {
                        lineColorR = value.R; 
                        lineColorG = value.G;
                        lineColorB = value.B;
                        if (UpdateTrendGraph != null)
                            UpdateTrendGraph();
                    }
                }
            }
        }


        //太さ
        public int LineWidth
        {
            get
            {
                return lineWidth;
            }
            set
            {
                if (value != lineWidth)
                {
                    // A width outside 1..10, such as 0 or 11, leaves the current width unchanged.
                    if (value >= 1 && value <= 10)
                    {
                        lineWidth = value;
                        if (UpdateTrendGraph != null)
                            UpdateTrendGraph();
                    }
                }
            }
        }



        //ユニット区分
        public ITEM_KIND ItemKind
        {
            get
            {
                return itemKind;
            }
            set
            {
                if (value != itemKind)
                {
                    // Changing the kind does not recheck the current ItemNo against the new kind.
                    itemKind = value;
                    if (UpdateTrendData != null)
                        UpdateTrendData();
                }
            }
        }


        //ユニット番号
        public int ItemNo
        {
            get
            {
                return itemNo;
            }
            set
            {
                if (value != itemNo)
                {
                    // With no subscriber the new number is never stored, and ItemNo keeps its old
                    // value.
                    if (CheckApplyItemNo != null)
                    {
                        // The check receives the current ItemKind, so set ItemKind before ItemNo
                        // when both change. If several handlers are attached, only the last one's
                        // result decides.
                        if (CheckApplyItemNo(itemKind, value) == true)
                        {
                            itemNo = value;
                            if (UpdateTrendData != null)
                                UpdateTrendData();
                        }
                    }
                }
            }
        }


        //データ番号
        public int DataNo
        {
            get
            {
                return dataNo;
            }
            set
            {
                if (value != dataNo)
                {
                    // Accepts 0..99999, and larger or negative numbers are ignored.
                    if (value >= 0 && value <= 99999)
                    {
                        dataNo = value;
                        if (UpdateTrendData != null)
                            UpdateTrendData();
                    }
                }
            }
        }


        //マルチデータ番号
        public int MultiDataNo
        {
            get
            {
                return multiDataNo;
            }
            set
            {
                if (value != multiDataNo)
                {
                    // Accepts 0..99, and any other value leaves the number unchanged.
                    if (value >= 0 && value <= 99)
                    {
                        multiDataNo = value;
                        if (UpdateTrendData != null)
                            UpdateTrendData();
                    }
                }
            }
        }


    }
}
