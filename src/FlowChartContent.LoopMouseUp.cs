/*
 * Completes what the user was doing when the left mouse button is released over a loop item view
 * on the flow chart canvas: either a pending connection into that view, or a drag. When a
 * connection is pending from an action rectangle (ConnectType 1) or from another loop item view
 * (ConnectType 2), it removes the pending stroke and routes an arrowed polyline from the shared
 * StartPoint to a point derived from the target's canvas position. It then records the line as a
 * Connector linked to both ends. The handler reads window-level state set before it runs
 * (_toConnetct, Is_Connecting, ConnectTarget, ConnectType, StartPoint, LastStroke) and resets it
 * afterwards, so the next gesture starts from a clean state. A view whose Item_Be_Connected flag
 * is already set is refused as a target, so while that flag stays set it gains no second incoming
 * connector here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Media;

namespace WPFPriviRel
{
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Handles the left button release on a LoopItemVerLabView. The sender is cast with as and
        /// then dereferenced directly, so the handler expects to be attached only to such views.
        /// All coordinates below are canvas positions, as reported by InkCanvas.GetLeft and GetTop.
        /// </summary>
        private void LIVLV_MouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
        {
            LoopItemVerLabView LIV = sender as LoopItemVerLabView;
            // Recorded while the source is inspected, but acted on only at the end of case 1,
            // after the stroke and both links exist.
            bool IsStartItem = false;
            // A target that already has an incoming connector cannot take another. The pending
            // stroke is removed and the connection cancelled, which also makes the Is_Connecting
            // test in the next block fail.
            if (LIV.Item_Be_Connected == true)
            {
                // Removes the stroke held in LastStroke from the canvas before the reference is
                // dropped.
                WorkSpace.Strokes.Remove(LastStroke);
                Is_Connecting = false;
                LastStroke = null;
                Is_Connecting = false;
                ConnectTarget = null;
                // ConnectType 0 matches neither routing case below, so nothing is built until a
                // new connection sets it again.
                ConnectType = 0;
            }
            // A connector is built only when one was requested (_toConnetct), a connection is in
            // progress, and the release lands on something other than the source. This keeps a
            // loop item view from being linked to itself.
            if (_toConnetct && Is_Connecting && LIV != ConnectTarget)
            {
                Connector DrawnConnector = new Connector();
                // The counter is incremented before use, so numbers continue from the last one
                // issued. With ItemConnectionNumber at 4, this connector gets 5.
                ItemConnectionNumber += 1;
                DrawnConnector.ConnectionNumber = ItemConnectionNumber;
                // The target is marked and linked up front. Each routing branch assigns
                // _connect_from again once the stroke exists.
                LIV.Item_Be_Connected = true;
                LIV._connect_from = DrawnConnector;
                // Case 1: ConnectTarget holds the source, an ActionRectangle. Its line starts 48
                // units sideways or 27 units vertically from StartPoint.
                if (ConnectType == 1 && Is_Connecting == true)		//AC->LV时候的连线
                {
                    // Cast with as; this branch relies on ConnectType 1 being set only while
                    // ConnectTarget holds an ActionRectangle.
                    ActionRectangle AC = ConnectTarget as ActionRectangle;
                    if (AC.Is_Start_Item == true)
                    {
                        IsStartItem = true;
                    }
                    // Flags the source's outgoing side; the target's incoming flag is set just
                    // below.
                    AC.Item_Connected = true;
                    // Removes the pending stroke before the final one is added, so only one line
                    // for this connection stays on the canvas.
                    if (LastStroke != null)
                        WorkSpace.Strokes.Remove(LastStroke);
                    // LV is the same object as LIV; the routing code uses this name for the
                    // target.
                    LoopItemVerLabView LV = sender as LoopItemVerLabView;
                    LV.Item_Be_Connected = true;
                    // EndPoint is a fixed reference on the target, 120 right of and 100 below its
                    // top-left corner. Routing shifts it by 120 sideways or 100 vertically so the
                    // arrow tip lands on one side of the view. A view at left 300, top 200 gives
                    // (420, 300).
                    EndPoint.X = InkCanvas.GetLeft(LV) + 120;
                    EndPoint.Y = InkCanvas.GetTop(LV) + 100;
                    // The route starts along the axis with the larger gap: horizontal first when
                    // the sideways distance is bigger, vertical first otherwise. A tie takes the
                    // vertical route.
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {
                        // Target to the right of the start point.
                        if (StartPoint.X < EndPoint.X)
                        {
                            // The 48 offset applies only to action rectangle sources; loop item
                            // sources use 120 in case 2.
                            Line_Start = new StylusPoint(StartPoint.X + 48, StartPoint.Y);
                            // Line_End keeps the start's Y, so the first segment is exactly
                            // horizontal and ends level with the start, directly above or below
                            // the target's reference point.
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            // StylusPoint is a struct, so TempPoint is a separate copy of the
                            // corner. The corner therefore enters the collection twice, adding a
                            // zero-length segment.
                            StylusPoint TempPoint = Line_End;
                            StylusPointCollection _stylusPointcollection = new StylusPointCollection();
                            // When the vertical gap exceeds 40, the line bends at the corner and
                            // runs vertically to the target. Otherwise it stays straight and stops
                            // at the target's side.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40)
                            {
                                // Target below: the tip moves up 100, to the view's top
                                // coordinate. Both wings sit 6 above it and 3 to either side, so
                                // the head points down. Example: StartPoint (100,100) and a view
                                // at (300,200) give Line_Start (148,100), corner (420,100), tip
                                // (420,200) and wings (417,194) and (423,194).
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // EndPoint is a field and keeps this shifted value after the
                                    // handler returns. The next connection overwrites both
                                    // coordinates before reading them.
                                    EndPoint.Y -= 100;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y - 6;
                                    Cursor1_End.X = tempPoint.X - 3;
                                    Cursor2_End.Y = tempPoint.Y - 6;
                                    Cursor2_End.X = tempPoint.X + 3;
                                    // The points form one polyline: start, corner, corner again,
                                    // tip, then tip-wing-tip-wing. The arrow head is drawn by
                                    // retracing through the tip.
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target above: the tip moves down 100, to 200 below the
                                    // view's top. The wings sit 6 below it, so the head points up
                                    // toward the view.
                                    EndPoint.Y += 100;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y + 6;
                                    Cursor1_End.X = tempPoint.X - 3;
                                    Cursor2_End.Y = tempPoint.Y + 6;
                                    Cursor2_End.X = tempPoint.X + 3;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight case: the line stops 120 left of the reference point,
                                // at the view's left coordinate. The wings sit 6 to the left and 3
                                // above and below, so the head points right. Example: StartPoint
                                // (100,290) and a view at (300,200) give a segment from (148,290)
                                // to (300,290), with wings (294,287) and (294,293).
                                Line_End.X -= 120;
                                Cursor1_Start = Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 3;
                                Cursor1_End.X = Line_End.X - 6;
                                Cursor2_End.Y = Line_End.Y + 3;
                                Cursor2_End.X = Line_End.X - 6;
                                _stylusPointcollection.Add(Line_Start);
                                _stylusPointcollection.Add(Line_End);
                                _stylusPointcollection.Add(Cursor1_Start);
                                _stylusPointcollection.Add(Cursor1_End);
                                _stylusPointcollection.Add(Cursor2_Start);
                                _stylusPointcollection.Add(Cursor2_End);
                            }
                            // Every connector stroke in this handler uses the same pen: 4 by 4,
                            // aqua, not a highlighter. The connector keeps a reference to the same
                            // stroke object it puts on the canvas.
                            DrawnConnector.ConnectorStroke = new Stroke(_stylusPointcollection);
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            // OnlyEnd_Normal marks a link whose source is an ActionRectangle; case
                            // 2 uses OnlyEnd_Loop instead.
                            DrawnConnector.ConnectionType = ConnectorType.OnlyEnd_Normal;
                            // Links run both ways. The connector holds Parent (the source) and
                            // Child (the target), and each end points back to it through
                            // _connect_to and _connect_from.
                            DrawnConnector.Child = LV;
                            DrawnConnector.Parent = AC;
                            LV._connect_from = DrawnConnector;
                            AC._connect_to = DrawnConnector;
                            WorkSpace.Strokes.Add(DrawnConnector.ConnectorStroke);
                        }
                        else
                        {
                            // Covers targets to the left and targets at the same X. This mirrors
                            // the rightward branch, starting 48 to the left of StartPoint.
                            Line_Start = new StylusPoint(StartPoint.X - 48, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint TempPoint = Line_End;
                            StylusPointCollection _stylusPointcollection = new StylusPointCollection();
                            // Same bend test of 40 as the rightward branch. The vertical bend code
                            // that follows is identical to it, because only the first segment's
                            // direction differs.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40)
                            {
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Target below: the tip is at the view's top coordinate and
                                    // the head points down, as in the rightward branch.
                                    EndPoint.Y -= 100;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y - 6;
                                    Cursor1_End.X = tempPoint.X - 3;
                                    Cursor2_End.Y = tempPoint.Y - 6;
                                    Cursor2_End.X = tempPoint.X + 3;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target above: the tip is 200 below the view's top and the
                                    // head points up.
                                    EndPoint.Y += 100;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y + 6;
                                    Cursor1_End.X = tempPoint.X - 3;
                                    Cursor2_End.Y = tempPoint.Y + 6;
                                    Cursor2_End.X = tempPoint.X + 3;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight case to the left: the line stops 120 right of the
                                // reference point, at left plus 240. The wings sit 6 to the right,
                                // so the head points left.
                                Line_End.X += 120;
                                Cursor1_Start = Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 3;
                                Cursor1_End.X = Line_End.X + 6;
                                Cursor2_End.Y = Line_End.Y + 3;
                                Cursor2_End.X = Line_End.X + 6;
                                _stylusPointcollection.Add(Line_Start);
                                _stylusPointcollection.Add(Line_End);
                                _stylusPointcollection.Add(Cursor1_Start);
                                _stylusPointcollection.Add(Cursor1_End);
                                _stylusPointcollection.Add(Cursor2_Start);
                                _stylusPointcollection.Add(Cursor2_End);
                            }
                            DrawnConnector.ConnectorStroke = new Stroke(_stylusPointcollection);
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            DrawnConnector.ConnectionType = ConnectorType.OnlyEnd_Normal;
                            DrawnConnector.Child = LV;
                            DrawnConnector.Parent = AC;
                            LV._connect_from = DrawnConnector;
                            AC._connect_to = DrawnConnector;
                            WorkSpace.Strokes.Add(DrawnConnector.ConnectorStroke);
                        }
                    }
                    else
                    {
                        // Vertical-first routing. Target above: the line starts 27 above
                        // StartPoint and runs up to the reference Y before any bend.
                        if (StartPoint.Y > EndPoint.Y)
                        {
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 27);
                            // Keeping Line_Start.X makes the first segment exactly vertical.
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint TempPoint = Line_End;
                            StylusPointCollection _stylusPointcollection = new StylusPointCollection();
                            // A sideways gap over 40 adds a horizontal leg from the corner to the
                            // target's side. Otherwise the line continues straight up.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40)
                            {
                                // Target to the right: the tip moves 120 left, to the view's left
                                // coordinate at reference height. The wings sit 6 to its left, so
                                // the head points right.
                                if (EndPoint.X > StartPoint.X)
                                {
                                    EndPoint.X -= 120;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y - 3;
                                    Cursor1_End.X = tempPoint.X - 6;
                                    Cursor2_End.Y = tempPoint.Y + 3;
                                    Cursor2_End.X = tempPoint.X - 6;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target to the left: the tip moves 120 right of the reference
                                    // point. The wings sit 6 to its right, so the head points
                                    // left.
                                    EndPoint.X += 120;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y - 3;
                                    Cursor1_End.X = tempPoint.X + 6;
                                    Cursor2_End.Y = tempPoint.Y + 3;
                                    Cursor2_End.X = tempPoint.X + 6;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight up: the tip stops 100 below the reference point, at top
                                // plus 200, with wings 6 below it so the head points up. Example:
                                // StartPoint (400,500) and a view at (300,200) give EndPoint
                                // (420,300). The sideways gap is 20 and the vertical gap 200, so
                                // the segment runs from (400,473) to (400,400) with wings
                                // (403,406) and (397,406).
                                Line_End.Y += 100;
                                Cursor1_Start = Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y + 6;
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y + 6;
                                Cursor2_End.X = Line_End.X - 3;
                                _stylusPointcollection.Add(Line_Start);
                                _stylusPointcollection.Add(Line_End);
                                _stylusPointcollection.Add(Cursor1_Start);
                                _stylusPointcollection.Add(Cursor1_End);
                                _stylusPointcollection.Add(Cursor2_Start);
                                _stylusPointcollection.Add(Cursor2_End);
                            }
                            DrawnConnector.ConnectorStroke = new Stroke(_stylusPointcollection);
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            DrawnConnector.ConnectionType = ConnectorType.OnlyEnd_Normal;
                            DrawnConnector.Child = LV;
                            DrawnConnector.Parent = AC;
                            LV._connect_from = DrawnConnector;
                            AC._connect_to = DrawnConnector;
                            WorkSpace.Strokes.Add(DrawnConnector.ConnectorStroke);
                        }
                        else
                        {
                            // Target below or level: the line starts 27 below StartPoint and runs
                            // down to the reference Y.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 27);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint TempPoint = Line_End;
                            StylusPointCollection _stylusPointcollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40)
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Same sideways legs as in the upward branch: the tip is at
                                    // the view's left coordinate, or 120 right of the reference
                                    // point.
                                    EndPoint.X -= 120;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    // The wings are computed from EndPoint rather than tempPoint.
                                    // Both hold the same coordinates here, so the arrow matches
                                    // the other branches.
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X - 6;
                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X - 6;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.X += 120;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X + 6;
                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X + 6;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight down: the tip stops at the view's top coordinate with
                                // wings 6 above it, so the head points down.
                                Line_End.Y -= 100;
                                Cursor1_Start = Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 6;
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y - 6;
                                Cursor2_End.X = Line_End.X - 3;
                                _stylusPointcollection.Add(Line_Start);
                                _stylusPointcollection.Add(Line_End);
                                _stylusPointcollection.Add(Cursor1_Start);
                                _stylusPointcollection.Add(Cursor1_End);
                                _stylusPointcollection.Add(Cursor2_Start);
                                _stylusPointcollection.Add(Cursor2_End);
                            }
                            DrawnConnector.ConnectorStroke = new Stroke(_stylusPointcollection);
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = false;        //这里展示了描线的属性
                            DrawnConnector.ConnectionType = ConnectorType.OnlyEnd_Normal;
                            DrawnConnector.Child = LV;
                            DrawnConnector.Parent = AC;
                            LV._connect_from = DrawnConnector;
                            AC._connect_to = DrawnConnector;
                            WorkSpace.Strokes.Add(DrawnConnector.ConnectorStroke);
                        }
                    }
                    // Runs after the stroke and links exist. A start rectangle that gains an
                    // outgoing link is stored in Start_AR under its Item_Belonged key, replacing
                    // whatever that key held before.
                    if (IsStartItem == true)
                    {
                        Start_AR[AC.Item_Belonged] = AC;
                    }
                }
                // Case 2: the source is another loop item view. Routing matches case 1, except the
                // line starts 120 from StartPoint sideways or 100 vertically instead of 48 or 27.
                if (ConnectType == 2 && Is_Connecting == true)		//LS->LV时候的连线
                {
                    if (LastStroke != null)
                        WorkSpace.Strokes.Remove(LastStroke);
                    LoopItemVerLabView LS = ConnectTarget as LoopItemVerLabView;
                    LoopItemVerLabView LV = sender as LoopItemVerLabView;
                    // Item_Connected flags the source's outgoing side and Item_Be_Connected the
                    // target's incoming side. The cancel block at the top checks the target's
                    // flag.
                    LS.Item_Connected = true;
                    LV.Item_Be_Connected = true;
                    // Same reference point as case 1: (left + 120, top + 100) of the target view.
                    EndPoint.X = InkCanvas.GetLeft(LV) + 120;
                    EndPoint.Y = InkCanvas.GetTop(LV) + 100;
                    // Same axis choice as case 1; a tie takes the vertical route.
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {
                        if (StartPoint.X < EndPoint.X)
                        {
                            // Example: StartPoint (100,100) and a view at (300,200) give
                            // Line_Start (220,100), corner (420,100) and tip (420,200).
                            Line_Start = new StylusPoint(StartPoint.X + 120, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint TempPoint = Line_End;
                            StylusPointCollection _stylusPointcollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40)
                            {
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Target below: the tip is at the view's top coordinate and
                                    // the head points down.
                                    EndPoint.Y -= 100;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y - 6;
                                    Cursor1_End.X = tempPoint.X - 3;
                                    Cursor2_End.Y = tempPoint.Y - 6;
                                    Cursor2_End.X = tempPoint.X + 3;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target above: the tip is 200 below the view's top and the
                                    // head points up.
                                    EndPoint.Y += 100;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y + 6;
                                    Cursor1_End.X = tempPoint.X - 3;
                                    Cursor2_End.Y = tempPoint.Y + 6;
                                    Cursor2_End.X = tempPoint.X + 3;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight ending to the right, as in case 1: the tip is at the
                                // view's left coordinate.
                                Line_End.X -= 120;
                                Cursor1_Start = Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 3;
                                Cursor1_End.X = Line_End.X - 6;
                                Cursor2_End.Y = Line_End.Y + 3;
                                Cursor2_End.X = Line_End.X - 6;
                                _stylusPointcollection.Add(Line_Start);
                                _stylusPointcollection.Add(Line_End);
                                _stylusPointcollection.Add(Cursor1_Start);
                                _stylusPointcollection.Add(Cursor1_End);
                                _stylusPointcollection.Add(Cursor2_Start);
                                _stylusPointcollection.Add(Cursor2_End);
                            }
                            DrawnConnector.ConnectorStroke = new Stroke(_stylusPointcollection);
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            DrawnConnector.ConnectionType = ConnectorType.OnlyEnd_Loop;      //表示LVIS->LVI
                            // The source LS becomes Parent and the released-on view Child, and
                            // each end keeps a reference to the shared connector.
                            DrawnConnector.Parent = LS;
                            DrawnConnector.Child = LV;
                            LV._connect_from = DrawnConnector;
                            LS._connect_to = DrawnConnector;
                            WorkSpace.Strokes.Add(DrawnConnector.ConnectorStroke);
                        }
                        else
                        {
                            // Leftward mirror of the branch above, starting 120 left of
                            // StartPoint.
                            Line_Start = new StylusPoint(StartPoint.X - 120, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint TempPoint = Line_End;
                            StylusPointCollection _stylusPointcollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40)
                            {
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Same vertical bend endings as the rightward branch of this
                                    // case.
                                    EndPoint.Y -= 100;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y - 6;
                                    Cursor1_End.X = tempPoint.X - 3;
                                    Cursor2_End.Y = tempPoint.Y - 6;
                                    Cursor2_End.X = tempPoint.X + 3;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.Y += 100;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y + 6;
                                    Cursor1_End.X = tempPoint.X - 3;
                                    Cursor2_End.Y = tempPoint.Y + 6;
                                    Cursor2_End.X = tempPoint.X + 3;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight ending to the left: the tip is at left plus 240 and the
                                // head points left.
                                Line_End.X += 120;
                                Cursor1_Start = Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 3;
                                Cursor1_End.X = Line_End.X + 6;
                                Cursor2_End.Y = Line_End.Y + 3;
                                Cursor2_End.X = Line_End.X + 6;
                                _stylusPointcollection.Add(Line_Start);
                                _stylusPointcollection.Add(Line_End);
                                _stylusPointcollection.Add(Cursor1_Start);
                                _stylusPointcollection.Add(Cursor1_End);
                                _stylusPointcollection.Add(Cursor2_Start);
                                _stylusPointcollection.Add(Cursor2_End);
                            }
                            DrawnConnector.ConnectorStroke = new Stroke(_stylusPointcollection);
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            DrawnConnector.ConnectionType = ConnectorType.OnlyEnd_Loop;
                            DrawnConnector.Parent = LS;
                            DrawnConnector.Child = LV;
                            LV._connect_from = DrawnConnector;
                            LS._connect_to = DrawnConnector;
                            WorkSpace.Strokes.Add(DrawnConnector.ConnectorStroke);
                        }
                    }
                    else
                    {
                        if (StartPoint.Y > EndPoint.Y)
                        {
                            // Vertical-first, target above: the line starts 100 above StartPoint.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 100);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint TempPoint = Line_End;
                            StylusPointCollection _stylusPointcollection = new StylusPointCollection();
                            // This branch bends when the sideways gap exceeds 20, while every
                            // other bend test in this handler uses 40. A gap of 30 therefore bends
                            // here but runs straight in the downward branch below.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Target to the right: the tip is at the view's left
                                    // coordinate and the head points right.
                                    EndPoint.X -= 120;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y - 3;
                                    Cursor1_End.X = tempPoint.X - 6;
                                    Cursor2_End.Y = tempPoint.Y + 3;
                                    Cursor2_End.X = tempPoint.X - 6;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Target to the left: the tip is 120 right of the reference
                                    // point and the head points left.
                                    EndPoint.X += 120;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = tempPoint.Y - 3;
                                    Cursor1_End.X = tempPoint.X + 6;
                                    Cursor2_End.Y = tempPoint.Y + 3;
                                    Cursor2_End.X = tempPoint.X + 6;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight up ending, as in case 1: the tip is 100 below the
                                // reference point and the head points up.
                                Line_End.Y += 100;
                                Cursor1_Start = Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y + 6;
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y + 6;
                                Cursor2_End.X = Line_End.X - 3;
                                _stylusPointcollection.Add(Line_Start);
                                _stylusPointcollection.Add(Line_End);
                                _stylusPointcollection.Add(Cursor1_Start);
                                _stylusPointcollection.Add(Cursor1_End);
                                _stylusPointcollection.Add(Cursor2_Start);
                                _stylusPointcollection.Add(Cursor2_End);
                            }
                            DrawnConnector.ConnectorStroke = new Stroke(_stylusPointcollection);
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            DrawnConnector.ConnectionType = ConnectorType.OnlyEnd_Loop;
                            DrawnConnector.Parent = LS;
                            DrawnConnector.Child = LV;
                            LV._connect_from = DrawnConnector;
                            LS._connect_to = DrawnConnector;
                            WorkSpace.Strokes.Add(DrawnConnector.ConnectorStroke);
                        }
                        else
                        {
                            // Target below or level: the line starts 100 below StartPoint, and the
                            // bend test here is 40 again.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 100);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint TempPoint = Line_End;
                            StylusPointCollection _stylusPointcollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40)
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Sideways legs identical to the downward branch of case 1.
                                    EndPoint.X -= 120;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X - 6;
                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X - 6;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.X += 120;
                                    StylusPoint tempPoint = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Cursor2_Start = tempPoint;
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X + 6;
                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X + 6;
                                    _stylusPointcollection.Add(Line_Start);
                                    _stylusPointcollection.Add(Line_End);
                                    _stylusPointcollection.Add(TempPoint);
                                    _stylusPointcollection.Add(tempPoint);
                                    _stylusPointcollection.Add(Cursor1_Start);
                                    _stylusPointcollection.Add(Cursor1_End);
                                    _stylusPointcollection.Add(Cursor2_Start);
                                    _stylusPointcollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight down ending: the tip is at the view's top coordinate
                                // and the head points down.
                                Line_End.Y -= 100;
                                Cursor1_Start = Cursor2_Start = Line_End;
                                Cursor1_End.Y = Line_End.Y - 6;
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y - 6;
                                Cursor2_End.X = Line_End.X - 3;
                                _stylusPointcollection.Add(Line_Start);
                                _stylusPointcollection.Add(Line_End);
                                _stylusPointcollection.Add(Cursor1_Start);
                                _stylusPointcollection.Add(Cursor1_End);
                                _stylusPointcollection.Add(Cursor2_Start);
                                _stylusPointcollection.Add(Cursor2_End);
                            }
                            DrawnConnector.ConnectorStroke = new Stroke(_stylusPointcollection);
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Height = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Width = 4;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            DrawnConnector.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            DrawnConnector.ConnectionType = ConnectorType.OnlyEnd_Loop;
                            DrawnConnector.Parent = LS;
                            DrawnConnector.Child = LV;
                            LV._connect_from = DrawnConnector;
                            LS._connect_to = DrawnConnector;
                            WorkSpace.Strokes.Add(DrawnConnector.ConnectorStroke);
                        }
                    }
                }
                // Cleanup shared by both cases: the request flag is cleared, the connector is kept
                // in ConnectorCollection, and the connection state is reset. Until a new
                // connection begins, later releases skip this block.
                _toConnetct = false;
                ConnectorCollection.Add(DrawnConnector);
                LastStroke = null;
                Is_Connecting = false;
                ConnectTarget = null;
                ConnectType = 0;
                // With this flag set, a later release over this view takes the cancel path at the
                // top instead of building a second connector.
                LIV.Item_Be_Connected = true;
            }
            // Separate from connecting: a release also ends a drop in progress, clearing the drag
            // flags, the moved element and its move type. This runs even when the cancel block
            // fired.
            if (_isdropping)
            {
                _isdropping = false;
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }
            // Marks the routed event handled, so ancestor handlers registered the usual way do not
            // also react to this release.
            e.Handled = true;
        }
    }
}
