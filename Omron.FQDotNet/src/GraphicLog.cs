/*
 * Decodes a binary list of graphic elements and draws them with GDI+. GRAPHICS reads a size and a
 * count, then count elements. Each element is a GRAPH_TYPE (type, mode, judge, padding) followed
 * by a shape body, and GRAPH_TYPE.FromBinaryReader picks the shape class whose constructor reads
 * that body. All constructors read from the one BinaryReader in turn, so each read order must
 * match the byte layout, or every later element is misread. Drawing colors each shape by its judge
 * and maps coordinates to the screen as (value - origin) * ratio.
 */
using System;
using System.Drawing;
using System.IO;

namespace Omron.FQDotNet
{
    /// <summary>
    /// Reads the 16-byte type header and then the shape body from the same reader, leaving the
    /// reader at the next element.
    /// </summary>
    public class GRAPH_DATA
    {
        public GRAPH_TYPE GraphType;
        public IGraphic Graphic;

        public GRAPH_DATA(BinaryReader reader)
        {
            this.GraphType = new GRAPH_TYPE(reader);
            this.Graphic = this.GraphType.FromBinaryReader(reader);
        }
    }

    /// <summary>GRAPHICS structure</summary>
    public class GRAPHICS
    {
        public UInt32  size;                       /* structure size          */
        public UInt32  count;                      /* graphics element count  */
        public GRAPH_DATA[] GraphData;

        /// <summary>
        /// Reads a little-endian layout: size, count, then count elements back to back. A buffer
        /// shorter than the elements need throws EndOfStreamException, and an unknown shape type
        /// throws InvalidOperationException, so construction fails instead of returning a partly
        /// read object.
        /// </summary>
        public GRAPHICS(byte[] bytes)
        {
            using(BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
            {
                size = reader.ReadUInt32();
                count = reader.ReadUInt32();

                GraphData = new GRAPH_DATA[count];

                for (int i = 0; i < count; i++)
                {
                    GraphData[i] = new GRAPH_DATA(reader);
                }
            }
        }

        /// <summary>
        /// originX and originY are subtracted from every source coordinate before scaling by r, so
        /// the point (originX, originY) lands at the top-left of g. An exception from one shape's
        /// Draw, such as an unsupported cursor, stops the shapes after it.
        /// </summary>
        public void Draw(Graphics g, int originX, int originY, double r)
        {
            foreach (GRAPH_DATA data in this.GraphData)
            {
                // 判定結果に応じた色でグラフィック描画を行う。
                // PASS:緑、NC:灰、それ以外:赤
                Brush borderColor;
                if (data.GraphType.judge == TYPE_JUDGE.JUDGE_OK)
                {
                    borderColor = Brushes.Green;
                }
                else if (data.GraphType.judge == TYPE_JUDGE.JUDGE_NC)
                {
                    borderColor = Brushes.Gray;
                }
                else
                {
                    borderColor = Brushes.Red;
                }
                data.Graphic.Draw(g, borderColor, originX, originY, r);
            }
        }
    }

    /// <summary>
    /// Four 4-byte fields, padding included, so this header always takes 16 bytes before the shape
    /// body.
    /// </summary>
    public class GRAPH_TYPE
    {
        /* graph type */
        public TYPE_GRAPH type;
        /* graph mode */
        public TYPE_GMODE mode;
        /* judgement */
        public TYPE_JUDGE judge;
        /* dummy for alignment */
        uint dummy;

        public GRAPH_TYPE(BinaryReader reader)
        {
            type = (TYPE_GRAPH)reader.ReadInt32();
            mode = (TYPE_GMODE)reader.ReadInt32();
            judge = (TYPE_JUDGE)reader.ReadInt32();
            dummy = reader.ReadUInt32();
        }

        /// <summary>
        /// Chooses the shape class from type; the reader must sit just after this header, and any
        /// value not listed throws InvalidOperationException.
        /// </summary>
        public IGraphic FromBinaryReader(BinaryReader reader)
        {
            switch (type)
            {
                case TYPE_GRAPH.GTYPE_ARC:
                    return new GRAPH_ARC(reader);
                case TYPE_GRAPH.GTYPE_BOX:
                    return new GRAPH_BOX(reader);
                case TYPE_GRAPH.GTYPE_CIRCLE:
                    return new GRAPH_CIRCLE(reader);
                case TYPE_GRAPH.GTYPE_CURSOR:
                    return new GRAPH_CURSOR(reader);
                case TYPE_GRAPH.GTYPE_ELLIPSE:
                    return new GRAPH_ELLIPSE(reader);
                case TYPE_GRAPH.GTYPE_LINE:
                    return new GRAPH_LINE(reader);
                case TYPE_GRAPH.GTYPE_POINT:
                    return new GRAPH_POINT(reader);
                case TYPE_GRAPH.GTYPE_POLYGON:
                    return new GRAPH_POLYGON(reader);
                case TYPE_GRAPH.GTYPE_POLYLINE:
                    return new GRAPH_POLYLINE(reader);
                case TYPE_GRAPH.GTYPE_TEXT:
                    return new GRAPH_TEXT(reader);
                default:
                    throw new InvalidOperationException();
            }

        }
    }

    /// <summary>GRAPH_CURSOR structure : カーソル図形情報</summary>
    public class GRAPH_CURSOR : IGraphic
    {
        /* cursor type             */
        public TYPE_CURSOR type;
        /* dummy for alignment     */
        private uint dummy;
        /* point x                 */
        public Double x;
        /* point y                 */
        public Double y;

        /// <summary>
        /// Layout: type (4 bytes), padding (4), then x and y (8 bytes each).
        /// </summary>
        public GRAPH_CURSOR(BinaryReader reader)
        {
            type = (TYPE_CURSOR)reader.ReadInt32();
            dummy = reader.ReadUInt32();
            x = reader.ReadDouble();
            y = reader.ReadDouble();

        }

        /// <summary>
        /// Builds a temporary shape around (x, y) sized in source units, so it scales with r like
        /// stored shapes. A cross is two 16-unit lines through the point, a box spans x-8 to x+8,
        /// and a circle has radius 8 and ring width 4. CURSOR_STAR throws NotSupportedException and
        /// any other value throws InvalidOperationException.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double r)
        {
            if (type == TYPE_CURSOR.CURSOR_CROSS)
            {
                // Width 0 makes the perpendicular offsets in GRAPH_LINE.Draw zero, so the outline
                // collapses onto the segment itself.
                GRAPH_LINE line1 = new GRAPH_LINE(
                    new GRAPH_POINT(x - 8, y),
                    new GRAPH_POINT(x + 8, y), 0);
                GRAPH_LINE line2 = new GRAPH_LINE(
                    new GRAPH_POINT(x, y - 8),
                    new GRAPH_POINT(x, y + 8), 0);
                line1.Draw(g, b, originX, originY, r);
                line2.Draw(g, b, originX, originY, r);
            }
            else if (type == TYPE_CURSOR.CURSOR_BOX)
            {
                GRAPH_BOX box = new GRAPH_BOX(
                    new GRAPH_POINT(x - 8, y - 8),
                    new GRAPH_POINT(x + 8, y + 8));
                box.Draw(g, b, originX, originY, r);
            }
            else if (type == TYPE_CURSOR.CURSOR_CIRCLE)
            {
                GRAPH_CIRCLE circle = new GRAPH_CIRCLE(
                    new GRAPH_POINT(x, y), 8, 4);
                circle.Draw(g, b, originX, originY, r);
            }
            else if (type == TYPE_CURSOR.CURSOR_POINT)
            {
                GRAPH_POINT point = new GRAPH_POINT(x, y);
                point.Draw(g, b, originX, originY, r);
            }
            else if (type == TYPE_CURSOR.CURSOR_STAR)
            {
                throw new NotSupportedException();
            }
            else
            {
                throw new InvalidOperationException();
            }
        }
    }


    /// <summary>GRAPH_LINE structure : 線の図形情報</summary>
    public class GRAPH_LINE : IGraphic
    {
        /* start x                 */
        public Double sx;
        /* start y                 */
        public Double sy;
        /* end x                   */
        public Double ex;
        /* end y                   */
        public Double ey;
        /* width                   */
        public Double w;

        public GRAPH_LINE(GRAPH_POINT sp, GRAPH_POINT ep, double w)
        {
            this.sx = sp.x;
            this.sy = sp.y;
            this.ex = ep.x;
            this.ey = ep.y;
            this.w = w;
        }
        /// <summary>
        /// Layout: start x, start y, end x, end y, width, all doubles (40 bytes).
        /// </summary>
        public GRAPH_LINE(BinaryReader reader)
        {
            sx = reader.ReadDouble();
            sy = reader.ReadDouble();
            ex = reader.ReadDouble();
            ey = reader.ReadDouble();
            w = reader.ReadDouble();
        }

        /// <summary>
        /// Draws the segment as a band: the screen width pw is applied on both sides, perpendicular
        /// to the segment, and the four corners are outlined with a pen 4 * r wide. Example: a
        /// screen segment (0,0)-(10,0) with pw 2 gives dx 10, dy 0, len 10, ax 0, ay 2, so the
        /// corners are (0,-2), (10,-2), (10,2) and (0,2).
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double r)
        {
            double px1,py1,px2,py2,pw;
            TransCoordLineW(originX, originY, r, this.sx, this.sy, this.ex, this.ey, this.w,
                out px1, out py1, out px2, out py2, out pw, 0);
            Pen pen = new Pen(b, (float)(4 * r));
            double dx = px2 - px1;
            double dy = py2 - py1;
            double len = Math.Sqrt(dx * dx + dy * dy);
            // A zero-length segment gets no offset rather than dividing by 0, so all four corners
            // coincide.
            double ax = len == 0 ? 0 : (pw * dy) / len;
            double ay = len == 0 ? 0 : (pw * dx) / len;
            PointF[] pp = new PointF[4];
            pp[0] = new PointF((float)(px1 + ax), (float)(py1 - ay));
            pp[1] = new PointF((float)(px2 + ax), (float)(py2 - ay));
            pp[2] = new PointF((float)(px2 - ax), (float)(py2 + ay));
            pp[3] = new PointF((float)(px1 - ax), (float)(py1 + ay));

            g.DrawPolygon( pen, pp );
            pen.Dispose();
        }

        /// <summary>
        /// Mode 0 maps source to screen as (v - origin) * ratio and scales the width by ratio; any
        /// other mode applies the inverse, v / ratio + origin. Example: origin x 100, ratio 0.5 and
        /// x 140 give 20, and 20 maps back to 140. The method returns 0 in both modes.
        /// </summary>
        private int TransCoordLineW(int originX, int originY, double ratio, double x1, double y1, double x2, double y2, double w,
            out double px1, out double py1, out double px2, out double py2, out double pw, uint mode)
        {
            double ox = (double)originX;
            double oy = (double)originY;
            double ix1 = x1;
            double iy1 = y1;
            double ix2 = x2;
            double iy2 = y2;
            double iw = w;
            if (mode == 0)
            {
                // 視野座標系 -> 表示座標系変換
                px1 = (ix1 - ox) * ratio;
                py1 = (iy1 - oy) * ratio;
                px2 = (ix2 - ox) * ratio;
                py2 = (iy2 - oy) * ratio;
                pw = iw * ratio;
            }
            else
            {
                // 表示座標系 -> 視野座標系変換
                px1 = (ix1 / ratio) + ox;
                py1 = (iy1 / ratio) + oy;
                px2 = (ix2 / ratio) + ox;
                py2 = (iy2 / ratio) + oy;
                pw = iw / ratio;
            }
            return (int)+0;
        }
    }


    /// <summary>GRAPH_BOX structure : 矩形の図形情報</summary>
    public class GRAPH_BOX : IGraphic
    {
        /* left top x              */
        public Double lx;
        /* left top y              */
        public Double ly;
        /* right bottom x          */
        public Double rx;
        /* right bottom y          */
        public Double ry;

        public GRAPH_BOX(GRAPH_POINT lt, GRAPH_POINT rb)
        {
            lx = lt.x;
            ly = lt.y;
            rx = rb.x;
            ry = rb.y;
        }
        /// <summary>
        /// Layout: left-top x and y, then right-bottom x and y, all doubles.
        /// </summary>
        public GRAPH_BOX(BinaryReader reader)
        {
            lx = reader.ReadDouble();
            ly = reader.ReadDouble();
            rx = reader.ReadDouble();
            ry = reader.ReadDouble();
        }

        /// <summary>
        /// Width and height are px2 - px1 and py2 - py1, so the left-top corner needs the smaller
        /// coordinates for a positive size; the outline pen is 4 * r wide.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double r)
        {
            double px1,py1,px2,py2;
            TransCoordBox(originX, originY, r, this.lx, this.ly, this.rx, this.ry,
                out px1, out py1, out px2, out py2, 0);

            Pen pen = new Pen(b, (float)(4 * r));
            g.DrawRectangle(pen, (float)px1, (float)py1, (float)(px2 - px1), (float)(py2 - py1));
            pen.Dispose();
        }

        /// <summary>
        /// Same mapping as GRAPH_LINE.TransCoordLineW, without a width.
        /// </summary>
        private int TransCoordBox(int originX, int originY, double ratio, double x1, double y1, double x2, double y2,
            out double px1, out double py1, out double px2, out double py2, uint mode)
        {
            double ox = (double)originX;
            double oy = (double)originY;
            double ix1 = x1;
            double iy1 = y1;
            double ix2 = x2;
            double iy2 = y2;
            if (mode == 0)
            {
                // 視野座標系 -> 表示座標系変換
                px1 = (ix1 - ox) * ratio;
                py1 = (iy1 - oy) * ratio;
                px2 = (ix2 - ox) * ratio;
                py2 = (iy2 - oy) * ratio;
            }
            else
            {
                // 表示座標系 -> 視野座標系変換
                px1 = (ix1 / ratio) + ox;
                py1 = (iy1 / ratio) + oy;
                px2 = (ix2 / ratio) + ox;
                py2 = (iy2 / ratio) + oy;
            }
            return (int)+0;
        }
    }

    /// <summary>GRAPH_CIRCLE structure : 円の図形情報</summary>
    public class GRAPH_CIRCLE : IGraphic
    {
        /* center x                */
        public Double cx;
        /* center y                */
        public Double cy;
        /* r                       */
        public Double r;
        /* width                   */
        public Double w;

        public GRAPH_CIRCLE(GRAPH_POINT c, double r, double w)
        {
            cx = c.x;
            cy = c.y;
            this.r = r;
            this.w = w;
        }
        /// <summary>
        /// Layout: center x, center y, radius, width, all doubles.
        /// </summary>
        public GRAPH_CIRCLE(BinaryReader reader)
        {
            cx = reader.ReadDouble();
            cy = reader.ReadDouble();
            r = reader.ReadDouble();
            w = reader.ReadDouble();
        }

        /// <summary>
        /// The parameter is named ratio because the field r holds the radius. If the screen width
        /// is below the radius, this draws an inner circle of radius pr - pw and the outer circle
        /// of radius pr, showing a ring pw wide; otherwise only the outer circle. Example: the
        /// cursor circle at ratio 1 gives radii 4 and 8.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double ratio)
        {
            Pen pen = new Pen(b, (float)(4 * ratio));
            double px, py, pr, pw;
            TransCoordCircleW(originX, originY, ratio, this.cx, this.cy, this.r, this.w,
                out px, out py, out pr, out pw, 0);
            if( pw < pr )
            {
                g.DrawEllipse(pen, (float)(px - pr + pw), (float)(py - pr + pw), (float)((pr - pw) * 2), (float)((pr - pw) * 2));
                g.DrawEllipse(pen, (float)(px - pr), (float)(py - pr), (float)(pr * 2), (float)(pr * 2));
            }
            else
            {
                g.DrawEllipse(pen, (float)(px - pr), (float)(py - pr), (float)(pr * 2), (float)(pr * 2));
            }
            pen.Dispose();
        }
        /// <summary>
        /// Same forward and inverse mapping as the other shapes; radius and width are scaled but
        /// not shifted.
        /// </summary>
        private int TransCoordCircleW(int originX, int originY, double ratio, 
            double x, double y, double r, double w,
            out double px, out double py, out double pr, out double pw, uint mode)
        {
            double cx = originX;
            double cy = originY;
            double ix = x;
            double iy = y;
            double ir = r;
            double iw = w;
            // 視野座標系 -> 表示座標系変換
            if (mode == 0)
            {
                px = (ix - cx) * ratio;
                py = (iy - cy) * ratio;
                pr = ir * ratio;
                pw = iw * ratio;
            }
            // 表示座標系 -> 視野座標系変換
            else
            {
                px = (ix / ratio) + cx;
                py = (iy / ratio) + cy;
                pr = ir / ratio;
                pw = iw / ratio;
            }
            return (int)+0;
        }
    }

    /// <summary>GRAPH_ELLIPSE structure : 楕円の図形情報</summary>
    public class GRAPH_ELLIPSE : IGraphic
    {
        /* center x                */
        public Double cx;
        /* center y                */
        public Double cy;
        /* center rx(long radius)  */
        public Double rx;
        /* center ry(short radius) */
        public Double ry;
        /* width                   */
        public Double w;

        /// <summary>
        /// Layout: center x, center y, rx, ry, width, all doubles.
        /// </summary>
        public GRAPH_ELLIPSE(BinaryReader reader)
        {
            cx = reader.ReadDouble();
            cy = reader.ReadDouble();
            rx = reader.ReadDouble();
            ry = reader.ReadDouble();
            w = reader.ReadDouble();
        }

        /// <summary>
        /// rx is drawn as the horizontal and ry as the vertical half-axis, with no rotation. Unlike
        /// the line, box and circle, the pen width here comes from the scaled w rather than 4 * r.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double r)
        {
            double px;
            double py;
            double pa;
            double pb;
            double pw;
            this.TransCoordEllipse(originX, originY, r, cx, cy, rx, ry, w,
                out px, out py, out pa, out pb, out pw, 0);
            Pen pen = new Pen(b, (float)pw);
            g.DrawEllipse(pen, (float)(px - pa), (float)(py - pb), (float)(pa * 2), (float)(pb * 2));
            pen.Dispose();
        }

        private int TransCoordEllipse(int originX, int originY, double ratio,
            double x, double y, double a, double b, double w,
            out double px, out double py, out double pa, out double pb, out double pw, uint mode
            )
        {
            double cx = originX;
            double cy = originY;
            double ix = x;
            double iy = y;
            double ia = a;
            double ib = b;
            double iw = w;
            if (mode == 0)
            {
                px = (ix - cx) * ratio;
                py = (iy - cy) * ratio;
                pa = ia * ratio;
                pb = ib * ratio;
                pw = iw * ratio;
            }
            else
            {
                px = (ix / ratio) + cx;
                py = (iy / ratio) + cy;
                pa = ia / ratio;
                pb = ib / ratio;
                pw = iw / ratio;
            }
            return (int)+0;
        }
    }

    /// <summary>GRAPH_ARC structure : 円弧の図形情報</summary>
    public class GRAPH_ARC : IGraphic
    {
        /* center x                */
        public Double cx;
        /* center y                */
        public Double cy;
        /* radius                  */
        public Double r;
        /* width                   */
        public Double w;
        /* start angle             */
        public Double st;
        /* end angle               */
        public Double et;

        /// <summary>
        /// Layout: center x, center y, radius, width, start angle, end angle, all doubles.
        /// </summary>
        public GRAPH_ARC(BinaryReader reader)
        {
            cx = reader.ReadDouble();
            cy = reader.ReadDouble();
            r = reader.ReadDouble();
            w = reader.ReadDouble();
            st = reader.ReadDouble();
            et = reader.ReadDouble();
        }

        /// <summary>
        /// Draws part of the circle inscribed in the mapped bounding square, with the pen width
        /// taken from the scaled w. GDI+ wants a start angle in degrees, clockwise from the x axis,
        /// plus a sweep, so the sweep passed is et - st. Example: st 30 and et 120 draw 90 degrees
        /// starting at 30.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double ratio)
        {
            double px, py, pr, pw;
            this.TransCoordPoint(originX, originY, ratio, this.cx, this.cy, this.r, this.w,
                out px, out py, out pr, out pw, 0);
            Pen pen = new Pen(b, (float)(pw));
            g.DrawArc(pen, (float)(px - pr), (float)(py - pr), (float)(pr * 2), (float)(pr * 2), (float)st, (float)(et - st));
            pen.Dispose();
        }

        private int TransCoordPoint(int originX, int originY, double ratio, double x, double y, double r, double w,
            out double px, out double py, out double pr, out double pw, uint mode)
        {
            double cx = originX;
            double cy = originY;
            double ix = x;
            double iy = y;
            double ir = r;
            double iw = w;
            if (mode == 0)
            {
                px = (ix - cx) * ratio;
                py = (iy - cy) * ratio;
                pr = ir * ratio;
                pw = iw * ratio;
            }
            else
            {
                px = (ix / ratio) + cx;
                py = (iy / ratio) + cy;
                pr = ir / ratio;
                pw = iw / ratio;
            }
            return (int)+0;
        }
    }

    /// <summary>GRAPH_POINT structure : 点の図形情報</summary>
    public class GRAPH_POINT : IGraphic
    {
        /* point x                 */
        public Double x;
        /* point y                 */
        public Double y;

        public GRAPH_POINT( double x, double y )
        {
            this.x = x;this.y = y;
        }

        public GRAPH_POINT(BinaryReader reader)
        {
            x = reader.ReadDouble();
            y = reader.ReadDouble();
        }

        /// <summary>
        /// Fills a square 4 * r on a side whose top-left corner, not its center, sits at the mapped
        /// point.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double r)
        {
            double px;
            double py;
            this.TransCoordPoint(originX, originY, r, this.x, this.y, out px, out py, 0);

            g.FillRectangle(b, (float)px, (float)py, (float)(4 * r), (float)(4 * r));
        }

        private int TransCoordPoint(int originX, int originY, double ratio, double x, double y,
            out double px, out double py, uint mode)
        {
            double cx = originX;
            double cy = originY;
            double ix = x;
            double iy = y;
            if (mode == 0)
            {
                px = (ix - cx) * ratio;
                py = (iy - cy) * ratio;
            }
            else
            {
                px = (ix / ratio) + cx;
                py = (iy / ratio) + cy;
            }
            return (int)+0;
        }
    }

    /// <summary>GRAPH_POLYGON structure : 多角形の図形情報</summary>
    public class GRAPH_POLYGON : IGraphic
    {
        /* sequence num            */
        public uint num;
        /* dummy for alignment     */
        uint dummy;
        /* sequence point          */
        public GRAPH_POINT[] points;

        /// <summary>
        /// Layout: num (4 bytes), padding (4), then num points of two doubles each.
        /// </summary>
        public GRAPH_POLYGON(BinaryReader reader)
        {
            num = reader.ReadUInt32();
            dummy = reader.ReadUInt32();
            points = new GRAPH_POINT[num];
            for (uint i = 0; i < num; i++)
            {
                points[i] = new GRAPH_POINT(reader);
            }
        }

        /// <summary>
        /// Maps each vertex and outlines a closed polygon with a pen 4 * r wide; DrawPolygon joins
        /// the last vertex back to the first.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double r)
        {
            PointF[] p = new PointF[num];
            double px;
            double py;
            for (int i = 0; i < num; i++)
            {
                this.TransCoordPoint(originX, originY, r, points[i].x, points[i].y, out px, out py, 0);
                p[i] = new PointF((float)px, (float)py);
            }
            Pen pen = new Pen(b, (float)(4 * r));
            g.DrawPolygon(pen, p);
            pen.Dispose();
        }

        private int TransCoordPoint(int originX, int originY, double ratio, double x, double y,
            out double px, out double py, uint mode)
        {
            double cx = originX;
            double cy = originY;
            double ix = x;
            double iy = y;
            if (mode == 0)
            {
                px = (ix - cx) * ratio;
                py = (iy - cy) * ratio;
            }
            else
            {
                px = (ix / ratio) + cx;
                py = (iy / ratio) + cy;
            }
            return (int)+0;
        }
    }

    /// <summary>GRAPH_POLYLINE structure : 折れ線の図形情報</summary>
    public class GRAPH_POLYLINE : IGraphic
    {
        /* sequence num            */
        public uint num;
        /* dummy for alignment     */
        uint dummy;
        /* sequence point          */
        public GRAPH_POINT[] points;

        /// <summary>
        /// Layout matches GRAPH_POLYGON: num, padding, then num points.
        /// </summary>
        public GRAPH_POLYLINE(BinaryReader reader)
        {
            num = reader.ReadUInt32();
            dummy = reader.ReadUInt32();
            points = new GRAPH_POINT[num];
            for (uint i = 0; i < num; i++)
            {
                points[i] = new GRAPH_POINT(reader);
            }
        }

        /// <summary>
        /// Draws each pair of neighbouring points as a separate GRAPH_LINE band 4 source units
        /// wide, so fewer than two points draw nothing.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double r)
        {
            for (int i = 1; i < num; i++)
            {
                GRAPH_LINE line = new GRAPH_LINE(
                    points[i - 1],
                    points[i], 4);
                line.Draw(g, b, originX, originY, r);
            }
        }
    }

    /// <summary>GRAPH_TEXT structure : テキストの図形情報</summary>
    public class GRAPH_TEXT : IGraphic
    {
        /* point x                 */
        public Double x;
        /* point y                 */
        public Double y;
        /* font size               */
        public uint size;
        /* string length           */
        public uint len;
        /* string                  */
        public char[] text;

        /// <summary>
        /// Layout: x and y (doubles), size and len (4 bytes each), then len characters. ReadChars
        /// decodes with the reader's encoding, which is UTF-8 because GRAPHICS passes none, so the
        /// bytes consumed depend on the characters, not only on len.
        /// </summary>
        public GRAPH_TEXT(BinaryReader reader)
        {
            x = reader.ReadDouble();
            y = reader.ReadDouble();
            size = reader.ReadUInt32();
            len = reader.ReadUInt32();
            text = reader.ReadChars((int)len);
        }

        override public string ToString()
        {
            return new string(this.text);
        }

        /// <summary>
        /// Draws at the mapped position in a monospace font of 12 * r points, cut to an integer;
        /// the font size comes only from r.
        /// </summary>
        public void Draw(Graphics g, Brush b, int originX, int originY, double r)
        {
            Font drawFont = new Font(FontFamily.GenericMonospace, (int)(12 * r));
            g.DrawString(ToString(), drawFont, b, (float)((x - originX) * r), (float)((y - originY) * r));
            drawFont.Dispose();
        }
    }
}
