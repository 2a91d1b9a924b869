/*
 * Draws a live preview of a connection arrow while the user links flowchart blocks. When the
 * pointer enters a block other than ConnectTarget during a connection, the previous preview stroke
 * is removed from WorkSpace and a new one is built toward the entered block. The route follows the
 * larger of the horizontal and vertical distances between StartPoint and the entered block's
 * anchor. It is either a straight shaft or an L-shaped path with one corner, and it ends in a
 * two-wing arrowhead drawn inside the same stroke. ConnectType picks the start offsets, and the
 * fields StartPoint, EndPoint, Line_Start, Line_End and the Cursor points carry the geometry
 * between steps. LastStroke holds the current preview so the next enter can replace it, and
 * _isOverItem is raised once a target is reached, including in loop connections where nothing is
 * drawn.
 */
using HidSharp;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace WPFPriviRel
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent
    {
        #region 放到画布上的矩形，主要思路是每个拖动过去矩形都要做相同的处理，所以抽出来一个事件
        /// <summary>
        /// Shared MouseEnter handler for every block placed on the canvas. It draws only when
        /// Is_Connecting is set and ConnectType is 1 or 2; the loop-connect region at the end sets
        /// a flag and draws nothing. The geometry is rebuilt from StartPoint and the entered block
        /// on each call, so entering several blocks in turn replaces the preview instead of piling
        /// up strokes.
        /// </summary>
        private void NewRect_MouseEnter(object sender, MouseEventArgs e)
        {
            // Entering the block held in ConnectTarget runs nothing at all, so the current
            // preview, LastStroke and _isOverItem keep their values.
            if (sender != ConnectTarget)
            {
                #region 向上延伸添加窗体
                // Mode 1 start offsets: 48 to the side for horizontal routes, 100 upward and 27
                // downward for vertical routes. ConnectType cannot be 1 and 2 at once, so at most
                // one of the two drawing regions runs per enter.
                if ((ConnectType == 1) && Is_Connecting)
                {
                    // Removing the previous preview first leaves only one preview stroke from this
                    // handler on WorkSpace. On the first enter LastStroke is null and the removal
                    // is skipped.
                    if (LastStroke != null)
                    {
                        WorkSpace.Strokes.Remove(LastStroke);
                    }
                    // The cast gives null when sender is not an ActionRectangle, and
                    // InkCanvas.GetLeft/GetTop throw ArgumentNullException for a null element, so
                    // this handler must only be attached to ActionRectangle instances.
                    ActionRectangle TheRec = sender as ActionRectangle;
                    // The anchor is the block's Left + 48 and Top + 27; a block at (300, 200)
                    // gives EndPoint (348, 227). If Left or Top was never set, InkCanvas returns
                    // NaN and every point built from it is NaN. EndPoint is a field, and the
                    // branches below shift it onto an edge of the block, so after the method
                    // returns it holds the arrow tip rather than the anchor.
                    EndPoint.X = InkCanvas.GetLeft(TheRec) + 48;
                    EndPoint.Y = InkCanvas.GetTop(TheRec) + 27;

                    //比较大小关系，先处理同行或同列的情况
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {
                        //开始点和结束点的水平距离大于垂直距离
                        if (StartPoint.X < EndPoint.X)
                        {
                            // Horizontal route with the target to the right: the shaft leaves 48
                            // to the right of StartPoint, on StartPoint's row. The test above is
                            // strict, so equal horizontal and vertical distances never reach this
                            // branch; they go to the vertical routes.
                            Line_Start = new StylusPoint(StartPoint.X + 48, StartPoint.Y);
                            // Line_End takes the anchor's X but stays on the start row, so the
                            // first segment is purely horizontal and ends straight above or below
                            // the anchor.
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            // The corner is listed a second time in the point list; it repeats
                            // Line_End and adds no visible segment.
                            StylusPoint polypoint = Line_End;//多加一个转折点
                            //先水平再垂直，那么需要再加一个转折点
                            StylusPointCollection AllPoints = new StylusPointCollection();//将各点放到点集中，然后连接成一个线条
                                                                                          //如果开始点和终结点的垂直和水平差距不大,因为算上箭头之后是20，所以20为最低界限
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                            {

                                // Reached only when the rows differ by more than 20, so the path
                                // bends at Line_End and then runs vertically into the block. Equal
                                // Y values cannot reach here.
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Target lower than the start: the tip moves up to the block's
                                    // Top (anchor Y − 27). Example: StartPoint (100, 100) and
                                    // anchor (348, 227) give Line_Start (148, 100), corner (348,
                                    // 100) and tip (348, 200).
                                    EndPoint.Y -= 27;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    // The wings sit 4 above the tip and 2 to either side, so the
                                    // head points down into the top edge; for tip (348, 200) they
                                    // are (346, 196) and (350, 196).
                                    Cursor1_End.Y = p.Y - 4;
                                    Cursor1_End.X = p.X - 2;
                                    Cursor2_End.Y = p.Y - 4;
                                    Cursor2_End.X = p.X + 2;
                                    // This point order draws the shaft to the tip, then tip to
                                    // wing 1, back to the tip, then wing 2, so shaft and arrowhead
                                    // form one continuous stroke.
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target higher than the start: the tip moves to Top + 54
                                    // (anchor Y + 27) and the wings sit 4 below it, so the arrow
                                    // points up. Example: StartPoint (100, 300) and anchor (348,
                                    // 227) give tip (348, 254) with wings (346, 258) and (350,
                                    // 258).
                                    EndPoint.Y += 27;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y + 4;
                                    Cursor1_End.X = p.X - 2;
                                    Cursor2_End.Y = p.Y + 4;
                                    Cursor2_End.X = p.X + 2;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                            }

                            else
                            {
                                // Rows within 20 of each other: no bend is drawn. The shaft stays
                                // on the start row and stops 48 short of the anchor, at the
                                // block's Left. Example: StartPoint (100, 100) and anchor (348,
                                // 110) give a shaft from (148, 100) to (300, 100). Exactly 20
                                // still counts as straight.
                                Line_End.X = Line_End.X - 48;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                // Wings 4 to the left and 2 above and below the tip give a
                                // right-pointing head: (296, 98) and (296, 102) for tip (300,
                                // 100).
                                Cursor1_End.Y = Line_End.Y - 2;
                                Cursor1_End.X = Line_End.X - 4;
                                Cursor2_End.Y = Line_End.Y + 2;
                                Cursor2_End.X = Line_End.X - 4;
                                // Only six points here: with no corner there is no repeated point
                                // and no separate tip p, because Line_End itself is the tip.
                                AllPoints.Add(Line_Start);
                                AllPoints.Add(Line_End);
                                AllPoints.Add(Cursor1_Start);
                                AllPoints.Add(Cursor1_End);
                                AllPoints.Add(Cursor2_Start);
                                AllPoints.Add(Cursor2_End);
                            }
                            // Only the Stroke is used from here on. It is given a 4-unit aqua
                            // highlighter look, which WPF draws translucently, added to WorkSpace,
                            // and stored in LastStroke so the next enter can remove it.
                            Connector TheConnector = new Connector();
                            TheConnector.ConnectorStroke = new Stroke(AllPoints);
                            TheConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            TheConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            WorkSpace.Strokes.Add(TheConnector.ConnectorStroke);
                            LastStroke = (Stroke)TheConnector.ConnectorStroke;
                        }
                        else
                        {
                            // Horizontal route with the target to the left. The horizontal
                            // distance is strictly larger here, so the X values cannot be equal.
                            // The shaft leaves 48 to the left of StartPoint, mirroring the
                            // right-hand case.
                            Line_Start = new StylusPoint(StartPoint.X - 48, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint polypoint = Line_End;//多加一个转折点
                            //先水平再垂直，那么需要再加一个转折点
                            StylusPointCollection AllPoints = new StylusPointCollection();//将各点放到点集中，然后连接成一个线条
                                                                                          //如果开始点和终结点的垂直和水平差距不大,因为算上箭头之后是20，所以20为最低界限
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                            {

                                // The bend, tip shift and wings are the same as in the right-hand
                                // case; only Line_Start differs. A change to the tip or wing rules
                                // has to be repeated in every copy of this block, in both modes.
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Example: StartPoint (500, 100) and anchor (248, 227) give
                                    // Line_Start (452, 100), corner (248, 100) and tip (248, 200)
                                    // on the block's Top.
                                    EndPoint.Y -= 27;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y - 4;
                                    Cursor1_End.X = p.X - 2;
                                    Cursor2_End.Y = p.Y - 4;
                                    Cursor2_End.X = p.X + 2;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Example: StartPoint (500, 300) and anchor (248, 227) give
                                    // tip (248, 254) with upward-pointing wings at (246, 258) and
                                    // (250, 258).
                                    EndPoint.Y += 27;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y + 4;
                                    Cursor1_End.X = p.X - 2;
                                    Cursor2_End.Y = p.Y + 4;
                                    Cursor2_End.X = p.X + 2;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                            }

                            else
                            {
                                // Straight case toward the left: the shaft ends 48 right of the
                                // anchor, at Left + 96, and the wings sit 4 further right, so the
                                // head points left. Example: StartPoint (500, 100) and anchor
                                // (248, 110) give a shaft from (452, 100) to (296, 100) with wings
                                // (300, 98) and (300, 102).
                                Line_End.X = Line_End.X + 48;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 2;
                                Cursor1_End.X = Line_End.X + 4;
                                Cursor2_End.Y = Line_End.Y + 2;
                                Cursor2_End.X = Line_End.X + 4;
                                AllPoints.Add(Line_Start);
                                AllPoints.Add(Line_End);
                                AllPoints.Add(Cursor1_Start);
                                AllPoints.Add(Cursor1_End);
                                AllPoints.Add(Cursor2_Start);
                                AllPoints.Add(Cursor2_End);
                            }
                            // Same styling and replacement bookkeeping as the other branches, so
                            // the next enter removes this stroke.
                            Connector TheConnector = new Connector();
                            TheConnector.ConnectorStroke = new Stroke(AllPoints);
                            TheConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            TheConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            WorkSpace.Strokes.Add(TheConnector.ConnectorStroke);
                            LastStroke = (Stroke)TheConnector.ConnectorStroke;
                        }
                    }
                    else
                    {
                        //垂直距离大于水平距离

                        if (StartPoint.Y > EndPoint.Y)
                        {
                            // Vertical route with the target above. This is also where equal
                            // distances land when the start is lower. Line_Start is 100 above
                            // StartPoint in the same column, and the shaft runs vertically to the
                            // anchor's row first, putting the corner at (StartPoint.X, anchor Y).
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 100);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint polypoint = Line_End;//多加一个转折点
                            //先水平再垂直，那么需要再加一个转折点
                            StylusPointCollection AllPoints = new StylusPointCollection();//将各点放到点集中，然后连接成一个线条
                                                                                          //如果开始点和终结点的垂直和水平差距不大,因为算上箭头之后是20，所以20为最低界限
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {

                                // Columns differ by more than 20, so after the corner the path
                                // turns horizontal into the block's side. Target to the right: the
                                // tip moves to Left (anchor X − 48) and the wings sit 4 to its
                                // left. Example: StartPoint (100, 500) and anchor (348, 27) give
                                // Line_Start (100, 400), corner (100, 27), tip (300, 27) and wings
                                // (296, 25) and (296, 29).
                                if (EndPoint.X > StartPoint.X)
                                {
                                    EndPoint.X -= 48;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y - 2;
                                    Cursor1_End.X = p.X - 4;
                                    Cursor2_End.Y = p.Y + 2;
                                    Cursor2_End.X = p.X - 4;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target to the left: the tip moves to Left + 96 (anchor X +
                                    // 48) and the wings sit 4 to its right, so the head points
                                    // left. Example: StartPoint (500, 500) and anchor (248, 27)
                                    // give tip (296, 27) with wings (300, 25) and (300, 29).
                                    EndPoint.X += 48;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y - 2;
                                    Cursor1_End.X = p.X + 4;
                                    Cursor2_End.Y = p.Y + 2;
                                    Cursor2_End.X = p.X + 4;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                            }

                            else
                            {
                                // Columns within 20: a straight vertical shaft in the start column
                                // ends at Top + 54 (anchor Y + 27), and the wings sit 4 below the
                                // tip, so the head points up. Example: StartPoint (100, 500) and
                                // anchor (110, 227) give a shaft from (100, 400) to (100, 254)
                                // with wings (102, 258) and (98, 258).
                                Line_End.Y = Line_End.Y + 27;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y + 4;
                                Cursor1_End.X = Line_End.X + 2;
                                Cursor2_End.Y = Line_End.Y + 4;
                                Cursor2_End.X = Line_End.X - 2;
                                AllPoints.Add(Line_Start);
                                AllPoints.Add(Line_End);
                                AllPoints.Add(Cursor1_Start);
                                AllPoints.Add(Cursor1_End);
                                AllPoints.Add(Cursor2_Start);
                                AllPoints.Add(Cursor2_End);
                            }
                            Connector TheConnector = new Connector();
                            TheConnector.ConnectorStroke = new Stroke(AllPoints);
                            TheConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            TheConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            WorkSpace.Strokes.Add(TheConnector.ConnectorStroke);
                            LastStroke = (Stroke)TheConnector.ConnectorStroke;
                        }
                        else
                        {
                            // Target below, or level when the two distances are equal. Mode 1
                            // starts only 27 below StartPoint, in the same column, then runs down
                            // to the anchor's row.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 27);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint polypoint = Line_End;//多加一个转折点
                            //先水平再垂直，那么需要再加一个转折点
                            StylusPointCollection AllPoints = new StylusPointCollection();//将各点放到点集中，然后连接成一个线条
                                                                                          //如果开始点和终结点的垂直和水平差距不大,因为算上箭头之后是20，所以20为最低界限
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {

                                // Example: StartPoint (100, 100) and anchor (348, 427) give
                                // Line_Start (100, 127), corner (100, 427) and tip (300, 427) on
                                // the block's Left. The right-pointing wings are (296, 425) and
                                // (296, 429).
                                if (EndPoint.X > StartPoint.X)
                                {
                                    EndPoint.X -= 48;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    // The wings here are computed from the shifted EndPoint rather
                                    // than from p; both hold the same coordinates at this point,
                                    // so the head matches the other branches.
                                    Cursor1_End.Y = EndPoint.Y - 2;
                                    Cursor1_End.X = EndPoint.X - 4;
                                    Cursor2_End.Y = EndPoint.Y + 2;
                                    Cursor2_End.X = EndPoint.X - 4;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target to the left: the tip moves to Left + 96 and the wings
                                    // sit 4 to its right. Example: StartPoint (500, 100) and
                                    // anchor (248, 427) give tip (296, 427).
                                    EndPoint.X += 48;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = EndPoint.Y - 2;
                                    Cursor1_End.X = EndPoint.X + 4;
                                    Cursor2_End.Y = EndPoint.Y + 2;
                                    Cursor2_End.X = EndPoint.X + 4;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                            }

                            else
                            {
                                // Columns within 20: a straight downward shaft ends at the block's
                                // Top (anchor Y − 27), and the wings sit 4 above, so the head
                                // points down. Example: StartPoint (100, 100) and anchor (110,
                                // 427) give a shaft from (100, 127) to (100, 400). When StartPoint
                                // and the anchor coincide, both distances are zero and the code
                                // also takes this path.
                                Line_End.Y = Line_End.Y - 27;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 4;
                                Cursor1_End.X = Line_End.X + 2;
                                Cursor2_End.Y = Line_End.Y - 4;
                                Cursor2_End.X = Line_End.X - 2;
                                AllPoints.Add(Line_Start);
                                AllPoints.Add(Line_End);
                                AllPoints.Add(Cursor1_Start);
                                AllPoints.Add(Cursor1_End);
                                AllPoints.Add(Cursor2_Start);
                                AllPoints.Add(Cursor2_End);
                            }
                            // Same styling and replacement bookkeeping as the other branches.
                            Connector TheConnector = new Connector();
                            TheConnector.ConnectorStroke = new Stroke(AllPoints);
                            TheConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            TheConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            WorkSpace.Strokes.Add(TheConnector.ConnectorStroke);
                            LastStroke = (Stroke)TheConnector.ConnectorStroke;
                        }
                    }
                    // Marks that the pointer reached a block other than ConnectTarget while
                    // connecting. It is set for every route taken above and is not reset anywhere
                    // in this method.
                    _isOverItem = true; //已过目标上
                }
                #endregion
                #region 横向延伸添加窗体
                // Mode 2 repeats mode 1 with larger start offsets: 120 for horizontal routes and
                // 100 both up and down. The anchor, the 20 threshold, the tip shifts and the wing
                // geometry are unchanged.
                if ((ConnectType == 2) && Is_Connecting)
                {
                    if (LastStroke != null)
                    {
                        WorkSpace.Strokes.Remove(LastStroke);
                    }
                    // Same precondition as mode 1: sender must be an ActionRectangle, or the
                    // GetLeft/GetTop calls below throw.
                    ActionRectangle TheRec = sender as ActionRectangle;
                    EndPoint.X = InkCanvas.GetLeft(TheRec) + 48;
                    EndPoint.Y = InkCanvas.GetTop(TheRec) + 27;

                    //比较大小关系，先处理同行或同列的情况
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {
                        //开始点和结束点的水平距离大于垂直距离
                        if (StartPoint.X < EndPoint.X)
                        {
                            //横向图形块的偏移量更大，是120
                            Line_Start = new StylusPoint(StartPoint.X + 120, StartPoint.Y);
                            // Example with the 120 offset: StartPoint (100, 100) and anchor (348,
                            // 227) give Line_Start (220, 100), corner (348, 100) and tip (348,
                            // 200).
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint polypoint = Line_End;//多加一个转折点
                            //先水平再垂直，那么需要再加一个转折点
                            StylusPointCollection AllPoints = new StylusPointCollection();//将各点放到点集中，然后连接成一个线条
                                                                                          //如果开始点和终结点的垂直和水平差距不大,因为算上箭头之后是20，所以20为最低界限
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                            {

                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Tip on the block's Top with wings 4 above it, pointing down,
                                    // as in mode 1.
                                    EndPoint.Y -= 27;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y - 4;
                                    Cursor1_End.X = p.X - 2;
                                    Cursor2_End.Y = p.Y - 4;
                                    Cursor2_End.X = p.X + 2;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Tip at Top + 54 with wings 4 below it, pointing up. Example:
                                    // StartPoint (100, 300) and anchor (348, 227) give tip (348,
                                    // 254).
                                    EndPoint.Y += 27;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y + 4;
                                    Cursor1_End.X = p.X - 2;
                                    Cursor2_End.Y = p.Y + 4;
                                    Cursor2_End.X = p.X + 2;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                            }

                            else
                            {
                                // Straight case: with StartPoint (100, 100) and anchor (348, 110),
                                // the shaft runs from (220, 100) to the block's Left at (300,
                                // 100), ending in a right-pointing head.
                                Line_End.X = Line_End.X - 48;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 2;
                                Cursor1_End.X = Line_End.X - 4;
                                Cursor2_End.Y = Line_End.Y + 2;
                                Cursor2_End.X = Line_End.X - 4;
                                AllPoints.Add(Line_Start);
                                AllPoints.Add(Line_End);
                                AllPoints.Add(Cursor1_Start);
                                AllPoints.Add(Cursor1_End);
                                AllPoints.Add(Cursor2_Start);
                                AllPoints.Add(Cursor2_End);
                            }
                            // Same styling and replacement bookkeeping as the other branches.
                            Connector TheConnector = new Connector();
                            TheConnector.ConnectorStroke = new Stroke(AllPoints);
                            TheConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            TheConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            WorkSpace.Strokes.Add(TheConnector.ConnectorStroke);
                            LastStroke = (Stroke)TheConnector.ConnectorStroke;
                        }
                        else
                        {
                            // Target to the left: the shaft starts 120 left of StartPoint.
                            // Example: StartPoint (500, 100) and anchor (248, 227) give Line_Start
                            // (380, 100), corner (248, 100) and tip (248, 200).
                            Line_Start = new StylusPoint(StartPoint.X - 120, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint polypoint = Line_End;//多加一个转折点
                            //先水平再垂直，那么需要再加一个转折点
                            StylusPointCollection AllPoints = new StylusPointCollection();//将各点放到点集中，然后连接成一个线条
                                                                                          //如果开始点和终结点的垂直和水平差距不大,因为算上箭头之后是20，所以20为最低界限
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                            {

                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Target lower: the tip moves up to the block's Top, with
                                    // downward-pointing wings.
                                    EndPoint.Y -= 27;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y - 4;
                                    Cursor1_End.X = p.X - 2;
                                    Cursor2_End.Y = p.Y - 4;
                                    Cursor2_End.X = p.X + 2;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target higher: the tip moves to Top + 54, with
                                    // upward-pointing wings.
                                    EndPoint.Y += 27;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y + 4;
                                    Cursor1_End.X = p.X - 2;
                                    Cursor2_End.Y = p.Y + 4;
                                    Cursor2_End.X = p.X + 2;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                            }

                            else
                            {
                                // Straight leftward case: the tip sits at anchor X + 48 (Left +
                                // 96) with wings 4 to its right. Example: StartPoint (500, 100)
                                // and anchor (248, 110) give a shaft from (380, 100) to (296,
                                // 100).
                                Line_End.X = Line_End.X + 48;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 2;
                                Cursor1_End.X = Line_End.X + 4;
                                Cursor2_End.Y = Line_End.Y + 2;
                                Cursor2_End.X = Line_End.X + 4;
                                AllPoints.Add(Line_Start);
                                AllPoints.Add(Line_End);
                                AllPoints.Add(Cursor1_Start);
                                AllPoints.Add(Cursor1_End);
                                AllPoints.Add(Cursor2_Start);
                                AllPoints.Add(Cursor2_End);
                            }
                            // Same styling and replacement bookkeeping as the other branches.
                            Connector TheConnector = new Connector();
                            TheConnector.ConnectorStroke = new Stroke(AllPoints);
                            TheConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            TheConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            WorkSpace.Strokes.Add(TheConnector.ConnectorStroke);
                            LastStroke = (Stroke)TheConnector.ConnectorStroke;
                        }
                    }
                    else
                    {
                        //垂直距离大于水平距离

                        if (StartPoint.Y > EndPoint.Y)
                        {
                            // Target above in mode 2: the offset is the same 100 as in mode 1, so
                            // this branch draws the same path as its mode 1 counterpart.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 100);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint polypoint = Line_End;//多加一个转折点
                            //先水平再垂直，那么需要再加一个转折点
                            StylusPointCollection AllPoints = new StylusPointCollection();//将各点放到点集中，然后连接成一个线条
                                                                                          //如果开始点和终结点的垂直和水平差距不大,因为算上箭头之后是20，所以20为最低界限
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {

                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Example: StartPoint (100, 500) and anchor (348, 27) give
                                    // Line_Start (100, 400), corner (100, 27) and tip (300, 27),
                                    // with the head pointing right.
                                    EndPoint.X -= 48;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y - 2;
                                    Cursor1_End.X = p.X - 4;
                                    Cursor2_End.Y = p.Y + 2;
                                    Cursor2_End.X = p.X - 4;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target to the left: the tip is at Left + 96 with wings 4 to
                                    // its right.
                                    EndPoint.X += 48;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = p.Y - 2;
                                    Cursor1_End.X = p.X + 4;
                                    Cursor2_End.Y = p.Y + 2;
                                    Cursor2_End.X = p.X + 4;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                            }

                            else
                            {
                                // Columns within 20: a straight upward shaft ends at Top + 54 with
                                // wings 4 below the tip.
                                Line_End.Y = Line_End.Y + 27;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y + 4;
                                Cursor1_End.X = Line_End.X + 2;
                                Cursor2_End.Y = Line_End.Y + 4;
                                Cursor2_End.X = Line_End.X - 2;
                                AllPoints.Add(Line_Start);
                                AllPoints.Add(Line_End);
                                AllPoints.Add(Cursor1_Start);
                                AllPoints.Add(Cursor1_End);
                                AllPoints.Add(Cursor2_Start);
                                AllPoints.Add(Cursor2_End);
                            }
                            // Same styling and replacement bookkeeping as the other branches.
                            Connector TheConnector = new Connector();
                            TheConnector.ConnectorStroke = new Stroke(AllPoints);
                            TheConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            TheConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            WorkSpace.Strokes.Add(TheConnector.ConnectorStroke);
                            LastStroke = (Stroke)TheConnector.ConnectorStroke;
                        }
                        else
                        {
                            // Target below, or level on a tie, in mode 2: the start is 100 below
                            // StartPoint instead of mode 1's 27. Example: StartPoint (100, 100)
                            // and anchor (348, 427) give Line_Start (100, 200), corner (100, 427)
                            // and tip (300, 427).
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 100);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint polypoint = Line_End;//多加一个转折点
                            //先水平再垂直，那么需要再加一个转折点
                            StylusPointCollection AllPoints = new StylusPointCollection();//将各点放到点集中，然后连接成一个线条
                                                                                          //如果开始点和终结点的垂直和水平差距不大,因为算上箭头之后是20，所以20为最低界限
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {

                                if (EndPoint.X > StartPoint.X)
                                {
                                    EndPoint.X -= 48;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = EndPoint.Y - 2;
                                    Cursor1_End.X = EndPoint.X - 4;
                                    Cursor2_End.Y = EndPoint.Y + 2;
                                    Cursor2_End.X = EndPoint.X - 4;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target to the left: the tip is at Left + 96 with wings 4 to
                                    // its right. Example: StartPoint (500, 100) and anchor (248,
                                    // 427) give tip (296, 427).
                                    EndPoint.X += 48;
                                    StylusPoint p = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = p;
                                    Cursor2_Start = p;
                                    Cursor1_End.Y = EndPoint.Y - 2;
                                    Cursor1_End.X = EndPoint.X + 4;
                                    Cursor2_End.Y = EndPoint.Y + 2;
                                    Cursor2_End.X = EndPoint.X + 4;
                                    AllPoints.Add(Line_Start);
                                    AllPoints.Add(Line_End);
                                    AllPoints.Add(polypoint);
                                    AllPoints.Add(p);
                                    AllPoints.Add(Cursor1_Start);
                                    AllPoints.Add(Cursor1_End);
                                    AllPoints.Add(Cursor2_Start);
                                    AllPoints.Add(Cursor2_End);
                                }
                            }

                            else
                            {
                                // Columns within 20: a straight downward shaft ends at the block's
                                // Top. Example: StartPoint (100, 100) and anchor (110, 427) give a
                                // shaft from (100, 200) to (100, 400) with wings (102, 396) and
                                // (98, 396).
                                Line_End.Y = Line_End.Y - 27;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 4;
                                Cursor1_End.X = Line_End.X + 2;
                                Cursor2_End.Y = Line_End.Y - 4;
                                Cursor2_End.X = Line_End.X - 2;
                                AllPoints.Add(Line_Start);
                                AllPoints.Add(Line_End);
                                AllPoints.Add(Cursor1_Start);
                                AllPoints.Add(Cursor1_End);
                                AllPoints.Add(Cursor2_Start);
                                AllPoints.Add(Cursor2_End);
                            }
                            // Same styling and replacement bookkeeping as the other branches.
                            Connector TheConnector = new Connector();
                            TheConnector.ConnectorStroke = new Stroke(AllPoints);
                            TheConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            TheConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            TheConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            WorkSpace.Strokes.Add(TheConnector.ConnectorStroke);
                            LastStroke = (Stroke)TheConnector.ConnectorStroke;
                        }
                    }
                    // Same marker as in mode 1: set once a mode 2 preview has been drawn.
                    _isOverItem = true; //已过目标上
                }
                #endregion

                #region 向前连接
                // Loop connection: no preview is drawn and LastStroke is left untouched; only
                // _isOverItem is raised. This test is independent of the two regions above, so if
                // a connect mode and both loop flags are active together, the preview is drawn and
                // the flag is simply set again.
                if (_toLoopConnect && _isLoopConnecting)
                {
                    _isOverItem = true; //已过目标上
                }
                #endregion
            }
        }
        #endregion
    }

}
