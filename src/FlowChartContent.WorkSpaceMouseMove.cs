/*
 * Rebuilds flowchart connector ink as the mouse moves and sizes a translucent selection rectangle.
 * When _isOverItem is false, one event can run three independent jobs in order. It redraws the
 * rubber-band connector from StartPoint to the pointer, reroutes the incoming and outgoing
 * connectors of the dragged item, and stretches the selection rectangle. Every route is an elbow
 * polyline: its first leg follows the axis of larger separation, an optional second leg follows,
 * and a V arrowhead is appended to the same point list. LastStroke, Last_Up_Stroke and
 * Last_Down_Stroke record each drawn stroke so the next event removes it before drawing its
 * replacement.
 */
using HidSharp;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Ink;

namespace WPFPriviRel
{
    public partial class FlowChartContent : System.Windows.Window
    {
         #region MouseMoveEvent,move the component

        /// <summary>
        /// Runs on each mouse move over the workspace. Its three jobs are gated by Is_Connecting,
        /// _isDragging and Is_Multi_Chosen_Start, each tested with its own if, so any combination
        /// can run in one call. It reads state prepared elsewhere: StartPoint and ConnectType for
        /// the preview, MoveTarget, ItemMoveType and the _Item_Connected_From and
        /// _Item_Connected_To connectors for dragging, and Multi_Choose_Start_Point for selection.
        /// Nothing is returned; all output is strokes added to WorkSpace.Strokes and changes to
        /// Choose_Rec.
        /// </summary>
        private void WorkSpace_MouseMove_Handler(object sender, MouseEventArgs e)
        {
            // When _isOverItem is true the empty branch skips everything, including drag rerouting
            // and the selection rectangle, so none of them update until that flag is cleared
            // again.
            if (_isOverItem)
            {
            }
            else
            {
                // LineEnd and LineStart are locals used as extra corner vertices. Line_Start,
                // Line_End and the Cursor points are not declared here, so their values persist
                // between calls. Each branch below assigns every one of them it appends before
                // appending it, so leftover values never reach a stroke.
                StylusPoint LineEnd;
                StylusPoint LineStart;
                // Point list for the preview stroke. Each drag branch assigns a fresh collection
                // before building its route, so points gathered for the preview never end up
                // inside a rerouted connector.
                StylusPointCollection LinePointColle = new StylusPointCollection();
                // Preview of a connector being drawn. Every move discards the previous preview and
                // builds a new one from StartPoint toward the pointer, so the canvas holds a
                // single preview stroke at a time.
                if (Is_Connecting)
                {
                    // LastStroke is null only before the first preview has been drawn. After that
                    // it is the stroke added on the previous move, and skipping its removal would
                    // leave a trail of stale previews behind the pointer.
                    if (LastStroke != null)
                    {
                        WorkSpace.Strokes.Remove(LastStroke);
                    }
                    // Measured relative to WorkSpace so the pointer shares the coordinate space of
                    // StartPoint and of the stroke points added to WorkSpace.Strokes.
                    EndPoint = Mouse.GetPosition(WorkSpace);
                    // ConnectType 2 uses offsets of 120 along X and 100 along Y from StartPoint;
                    // every other value uses 48 and 27. Apart from those constants, the two halves
                    // build identical shapes with the same 20 threshold for the second leg.
                    if (ConnectType == 2)
                    {
                        // The axis with the larger gap gets the first leg. A tie, including a
                        // pointer exactly on StartPoint, goes to the vertical branch. Example:
                        // StartPoint (100,100) and pointer (400,150) give 300 against 50, so the
                        // route starts horizontally.
                        if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                        {
                            // Pointer to the right of StartPoint. This branch requires the X gap
                            // to exceed the Y gap, so the two X values can never be equal here and
                            // the left/right split is exact.
                            if (StartPoint.X < EndPoint.X)
                            {
                                // The first leg starts 120 to the right of StartPoint on
                                // StartPoint's row, so the line does not begin on StartPoint
                                // itself.
                                Line_Start = new StylusPoint(StartPoint.X + 120, StartPoint.Y);
                                // LineEnd and Line_End hold the same corner. Both are appended
                                // when a second leg follows, so the corner vertex appears twice in
                                // the list without changing the drawn shape.
                                LineEnd = new StylusPoint(EndPoint.X, Line_Start.Y);
                                Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                                LinePointColle.Add(Line_Start);
                                LinePointColle.Add(Line_End);
                                // The vertical second leg is drawn only when the rows differ by
                                // more than 20. Example with StartPoint (100,100) and pointer
                                // (500,150): points (220,100), (500,100) twice, (500,150), then
                                // the arrow at (500,150). With the pointer at (500,115) the gap is
                                // 15, so the route stops at (500,100) with a sideways arrow.
                                if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                                {
                                    LinePointColle.Add(LineEnd);
                                    // The path ends exactly at the pointer, so the preview follows
                                    // the mouse vertically once the rows are far enough apart.
                                    LinePointColle.Add(new StylusPoint(EndPoint.X, EndPoint.Y));
                                    // The arrow tip is the pointer itself; both barbs are drawn
                                    // back out from it.
                                    Cursor1_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor2_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    // Barbs 6 above the tip make the V point down, which is used
                                    // when the pointer is below StartPoint. Otherwise they sit 6
                                    // below and the V points up. The ±3 in X spreads the barbs:
                                    // tip (500,150) gives barbs (497,144) and (503,144).
                                    if (EndPoint.Y > StartPoint.Y)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 6;
                                        Cursor1_End.X = EndPoint.X - 3;
                                        Cursor2_End.Y = EndPoint.Y - 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                    else
                                    {
                                        // Pointer above StartPoint: tip (500,60) gives barbs
                                        // (497,66) and (503,66), so the V opens downward and
                                        // points up toward the pointer.
                                        Cursor1_End.Y = EndPoint.Y + 6;
                                        Cursor1_End.X = EndPoint.X - 3;
                                        Cursor2_End.Y = EndPoint.Y + 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                }
                                else
                                {
                                    // Small vertical gap: the arrow sits on the corner at
                                    // StartPoint's row, not at the pointer, and points right, with
                                    // barbs 6 to the left and 3 above and below. Corner (500,100)
                                    // gives barbs (494,97) and (494,103).
                                    Cursor1_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor2_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor1_End.Y = Line_End.Y - 3;
                                    Cursor1_End.X = Line_End.X - 6;
                                    Cursor2_End.Y = Line_End.Y + 3;
                                    Cursor2_End.X = Line_End.X - 6;
                                }
                                // Appended as tip, barb, tip, barb: the single polyline runs out
                                // to one barb, back to the tip and out to the other, drawing the V
                                // without a second stroke. In another order the line would join
                                // the two barbs directly.
                                LinePointColle.Add(Cursor1_Start);
                                LinePointColle.Add(Cursor1_End);
                                LinePointColle.Add(Cursor2_Start);
                                LinePointColle.Add(Cursor2_End);
                                // The Connector holds the stroke built from the point list. A 4 by
                                // 4 pen in Aqua, with IsHighlighter set, makes WPF draw it as
                                // highlighter ink, which renders semi-transparent.
                                Connector connectorOne = new Connector();
                                connectorOne.ConnectorStroke = new Stroke(LinePointColle);
                                connectorOne.ConnectorStroke.DrawingAttributes.Height = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Width = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                connectorOne.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                // Added to the canvas and remembered in LastStroke so the next
                                // move removes exactly this preview before drawing the next one.
                                WorkSpace.Strokes.Add(connectorOne.ConnectorStroke);
                                LastStroke = connectorOne.ConnectorStroke;
                            }
                            else
                            {
                                // Pointer to the left: mirror of the branch above, with the first
                                // leg starting 120 left of StartPoint. Example with StartPoint
                                // (500,100) and pointer (100,160): points (380,100), corner
                                // (100,100) twice, then (100,160) with a downward arrow, since the
                                // 60 row gap exceeds 20.
                                Line_Start = new StylusPoint(StartPoint.X - 120, StartPoint.Y);
                                LineEnd = new StylusPoint(EndPoint.X, Line_Start.Y);
                                Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                                LinePointColle.Add(Line_Start);
                                LinePointColle.Add(Line_End);
                                // Same more-than-20 rule as the rightward branch. A row gap of 20
                                // exactly keeps the route on StartPoint's row.
                                if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                                {
                                    LinePointColle.Add(LineEnd);
                                    LinePointColle.Add(new StylusPoint(EndPoint.X, EndPoint.Y));
                                    Cursor1_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor2_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    // The barb side again depends only on whether the pointer is
                                    // below StartPoint; the horizontal direction of the route does
                                    // not affect a vertical arrow.
                                    if (EndPoint.Y > StartPoint.Y)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 6;
                                        Cursor1_End.X = EndPoint.X - 3;
                                        Cursor2_End.Y = EndPoint.Y - 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y + 6;
                                        Cursor1_End.X = EndPoint.X - 3;
                                        Cursor2_End.Y = EndPoint.Y + 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                }
                                else
                                {
                                    // Small vertical gap on a leftward route: the arrow on the
                                    // corner points left, so its barbs are 6 to the right. Corner
                                    // (100,100) gives barbs (106,97) and (106,103).
                                    Cursor1_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor2_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor1_End.Y = Line_End.Y - 3;
                                    Cursor1_End.X = Line_End.X + 6;
                                    Cursor2_End.Y = Line_End.Y + 3;
                                    Cursor2_End.X = Line_End.X + 6;
                                }
                                // Same tip, barb, tip, barb order, so the V is drawn by the same
                                // polyline as the connector body.
                                LinePointColle.Add(Cursor1_Start);
                                LinePointColle.Add(Cursor1_End);
                                LinePointColle.Add(Cursor2_Start);
                                LinePointColle.Add(Cursor2_End);
                                Connector connectorOne = new Connector();
                                connectorOne.ConnectorStroke = new Stroke(LinePointColle);
                                connectorOne.ConnectorStroke.DrawingAttributes.Height = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Width = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                connectorOne.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                WorkSpace.Strokes.Add(connectorOne.ConnectorStroke);
                                // Overwriting LastStroke means only this newest preview is removed
                                // on the next move.
                                LastStroke = connectorOne.ConnectorStroke;
                            }
                        }
                        else
                        {
                            // Vertical-first routing, used when the Y gap is at least the X gap.
                            // Pointer above StartPoint: the first leg starts 100 above StartPoint
                            // and climbs to the pointer's row.
                            if (StartPoint.Y > EndPoint.Y)
                            {
                                Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 100);
                                // Example: StartPoint (300,400), pointer (350,100): 300 against 50
                                // picks vertical. The points are (300,300), corner (300,100)
                                // twice, then (350,100), since the 50 column gap exceeds 20.
                                LineEnd = new StylusPoint(Line_Start.X, EndPoint.Y);
                                Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                                LinePointColle.Add(Line_Start);
                                LinePointColle.Add(Line_End);
                                // A horizontal second leg is added only when the columns differ by
                                // more than 20; otherwise the route ends on the corner directly
                                // above StartPoint.
                                if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                                {
                                    LinePointColle.Add(LineEnd);
                                    LinePointColle.Add(new StylusPoint(EndPoint.X, EndPoint.Y));
                                    Cursor1_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor2_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    // Barbs trail the tip horizontally: 6 to the left when the
                                    // pointer is right of StartPoint, 6 to the right otherwise,
                                    // spread 3 up and down. Tip (350,100) gives barbs (344,97) and
                                    // (344,103).
                                    if (EndPoint.X > StartPoint.X)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X - 6;
                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X - 6;
                                    }
                                    else
                                    {
                                        // Pointer to the left of StartPoint: tip (250,100) gives
                                        // barbs (256,97) and (256,103), so the V points left.
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X + 6;
                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X + 6;
                                    }
                                }
                                else
                                {
                                    // Small horizontal gap: the arrow on the corner points up,
                                    // with barbs 6 below and 3 to either side. Corner (300,100)
                                    // gives barbs (303,106) and (297,106).
                                    Cursor1_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor2_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor1_End.Y = Line_End.Y + 6;
                                    Cursor1_End.X = Line_End.X + 3;
                                    Cursor2_End.Y = Line_End.Y + 6;
                                    Cursor2_End.X = Line_End.X - 3;
                                }
                                LinePointColle.Add(Cursor1_Start);
                                LinePointColle.Add(Cursor1_End);
                                LinePointColle.Add(Cursor2_Start);
                                LinePointColle.Add(Cursor2_End);
                                Connector connectorOne = new Connector();
                                connectorOne.ConnectorStroke = new Stroke(LinePointColle);
                                connectorOne.ConnectorStroke.DrawingAttributes.Height = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Width = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                connectorOne.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                WorkSpace.Strokes.Add(connectorOne.ConnectorStroke);
                                // Same styling and LastStroke bookkeeping as the horizontal
                                // branches.
                                LastStroke = connectorOne.ConnectorStroke;
                            }
                            else
                            {
                                // Pointer below StartPoint, or exactly level in the tie case: the
                                // first leg starts 100 below StartPoint. Example with StartPoint
                                // (300,100) and pointer (280,500): points (300,200) and (300,500).
                                // The 20 column gap is not more than 20, so no second leg follows.
                                Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 100);
                                LineEnd = new StylusPoint(Line_Start.X, EndPoint.Y);
                                Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                                LinePointColle.Add(Line_Start);
                                LinePointColle.Add(Line_End);
                                // More than 20 columns apart adds a horizontal leg from the corner
                                // to the pointer, with the arrow at the pointer.
                                if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                                {
                                    LinePointColle.Add(LineEnd);
                                    LinePointColle.Add(new StylusPoint(EndPoint.X, EndPoint.Y));
                                    Cursor1_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor2_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    // The barb rule is shared with the upward branch: which side
                                    // the barbs sit on follows only the pointer's X relative to
                                    // StartPoint.
                                    if (EndPoint.X > StartPoint.X)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X - 6;
                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X - 6;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X + 6;
                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X + 6;
                                    }
                                }
                                else
                                {
                                    // Downward arrow on the corner, with barbs 6 above. Continuing
                                    // the example, corner (300,500) gives barbs (303,494) and
                                    // (297,494).
                                    Cursor1_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor2_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor1_End.Y = Line_End.Y - 6;
                                    Cursor1_End.X = Line_End.X + 3;
                                    Cursor2_End.Y = Line_End.Y - 6;
                                    Cursor2_End.X = Line_End.X - 3;
                                }
                                LinePointColle.Add(Cursor1_Start);
                                LinePointColle.Add(Cursor1_End);
                                LinePointColle.Add(Cursor2_Start);
                                LinePointColle.Add(Cursor2_End);
                                Connector connectorOne = new Connector();
                                connectorOne.ConnectorStroke = new Stroke(LinePointColle);
                                connectorOne.ConnectorStroke.DrawingAttributes.Height = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Width = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                connectorOne.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                WorkSpace.Strokes.Add(connectorOne.ConnectorStroke);
                                LastStroke = connectorOne.ConnectorStroke;
                            }
                        }
                    }
                    else
                    {
                        // Default connect type: the same four-way routing with offsets of 48 along
                        // X and 27 along Y. Example with StartPoint (100,100) and pointer
                        // (400,150): points (148,100), (400,100) twice, (400,150), with an arrow
                        // pointing down.
                        if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                        {
                            if (StartPoint.X < EndPoint.X)
                            {
                                // The first leg starts 48 right of StartPoint, on StartPoint's
                                // row.
                                Line_Start = new StylusPoint(StartPoint.X + 48, StartPoint.Y);
                                Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                                LineEnd = new StylusPoint(EndPoint.X, Line_Start.Y);
                                LinePointColle.Add(Line_Start);
                                LinePointColle.Add(Line_End);
                                // The same more-than-20 rule controls the vertical second leg.
                                // Pointer (400,110) with StartPoint (100,100) ends at the corner
                                // (400,100) with a rightward arrow whose barbs are (394,97) and
                                // (394,103).
                                if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                                {
                                    LinePointColle.Add(LineEnd);
                                    LinePointColle.Add(new StylusPoint(EndPoint.X, EndPoint.Y));

                                    Cursor1_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor2_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    // Tip at the pointer, with barbs 6 above it when the pointer
                                    // is lower than StartPoint and 6 below otherwise. Tip
                                    // (400,150) gives barbs (397,144) and (403,144).
                                    if (EndPoint.Y > StartPoint.Y)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 6;
                                        Cursor1_End.X = EndPoint.X - 3;
                                        Cursor2_End.Y = EndPoint.Y - 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y + 6;
                                        Cursor1_End.X = EndPoint.X - 3;
                                        Cursor2_End.Y = EndPoint.Y + 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                }
                                else
                                {
                                    // Rightward arrow on the corner, used when the rows are within
                                    // 20 of each other.
                                    Cursor1_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor2_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor1_End.Y = Line_End.Y - 3;
                                    Cursor1_End.X = Line_End.X - 6;
                                    Cursor2_End.Y = Line_End.Y + 3;
                                    Cursor2_End.X = Line_End.X - 6;
                                }
                                LinePointColle.Add(Cursor1_Start);
                                LinePointColle.Add(Cursor1_End);
                                LinePointColle.Add(Cursor2_Start);
                                LinePointColle.Add(Cursor2_End);
                                Connector connectorOne = new Connector();
                                connectorOne.ConnectorStroke = new Stroke(LinePointColle);
                                connectorOne.ConnectorStroke.DrawingAttributes.Height = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Width = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                connectorOne.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                WorkSpace.Strokes.Add(connectorOne.ConnectorStroke);
                                // Kept for removal on the next move.
                                LastStroke = connectorOne.ConnectorStroke;
                            }
                            else
                            {
                                // Leftward route. Line_End is built straight from StartPoint.Y,
                                // the same row Line_Start uses, so the corner matches the other
                                // cases. Example with StartPoint (400,100) and pointer (100,160):
                                // points (352,100), (100,100) twice, (100,160).
                                Line_End = new StylusPoint(EndPoint.X, StartPoint.Y);
                                Line_Start = new StylusPoint(StartPoint.X - 48, StartPoint.Y);
                                LineEnd = new StylusPoint(EndPoint.X, Line_Start.Y);
                                LinePointColle.Add(Line_Start);
                                LinePointColle.Add(Line_End);
                                if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                                {
                                    LinePointColle.Add(LineEnd);
                                    LinePointColle.Add(new StylusPoint(EndPoint.X, EndPoint.Y));
                                    Cursor1_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor2_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    // A vertical arrow at the pointer, pointing down when the
                                    // pointer is lower than StartPoint and up otherwise.
                                    if (EndPoint.Y > StartPoint.Y)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 6;
                                        Cursor1_End.X = EndPoint.X - 3;
                                        Cursor2_End.Y = EndPoint.Y - 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y + 6;
                                        Cursor1_End.X = EndPoint.X - 3;
                                        Cursor2_End.Y = EndPoint.Y + 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                }
                                else
                                {
                                    // Leftward arrow on the corner, with barbs 6 to its right.
                                    // StartPoint (400,100) and pointer (100,110) give corner
                                    // (100,100) and barbs (106,97) and (106,103).
                                    Cursor1_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor2_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor1_End.Y = Line_End.Y - 3;
                                    Cursor1_End.X = Line_End.X + 6;
                                    Cursor2_End.Y = Line_End.Y + 3;
                                    Cursor2_End.X = Line_End.X + 6;
                                }
                                LinePointColle.Add(Cursor1_Start);
                                LinePointColle.Add(Cursor1_End);
                                LinePointColle.Add(Cursor2_Start);
                                LinePointColle.Add(Cursor2_End);
                                Connector connectorOne = new Connector();
                                connectorOne.ConnectorStroke = new Stroke(LinePointColle);
                                connectorOne.ConnectorStroke.DrawingAttributes.Height = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Width = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                connectorOne.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                WorkSpace.Strokes.Add(connectorOne.ConnectorStroke);
                                // LastStroke now names the leftward preview.
                                LastStroke = connectorOne.ConnectorStroke;
                            }
                        }
                        else
                        {
                            // Vertical-first with the 27 offset. Pointer above: the first leg
                            // starts 27 above StartPoint. Example with StartPoint (200,300) and
                            // pointer (260,100): points (200,273), (200,100) twice, (260,100),
                            // with a rightward arrow whose barbs are (254,97) and (254,103).
                            if (StartPoint.Y > EndPoint.Y)
                            {
                                Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 27);
                                LineEnd = new StylusPoint(Line_Start.X, EndPoint.Y);
                                Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                                LinePointColle.Add(Line_Start);
                                LinePointColle.Add(Line_End);
                                // Columns within 20 leave the route on the corner above StartPoint
                                // with an upward arrow.
                                if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                                {
                                    LinePointColle.Add(LineEnd);
                                    LinePointColle.Add(new StylusPoint(EndPoint.X, EndPoint.Y));
                                    Cursor1_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor2_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    if (EndPoint.X > StartPoint.X)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X - 6;
                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X - 6;
                                    }
                                    else
                                    {
                                        // Pointer left of StartPoint: the barbs sit 6 to the right
                                        // of the tip, so the V points left.
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X + 6;
                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X + 6;
                                    }
                                }
                                else
                                {
                                    // Upward arrow on the corner: barbs 6 below, 3 to either side.
                                    Cursor1_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor2_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor1_End.Y = Line_End.Y + 6;
                                    Cursor1_End.X = Line_End.X + 3;
                                    Cursor2_End.Y = Line_End.Y + 6;
                                    Cursor2_End.X = Line_End.X - 3;
                                }
                                LinePointColle.Add(Cursor1_Start);
                                LinePointColle.Add(Cursor1_End);
                                LinePointColle.Add(Cursor2_Start);
                                LinePointColle.Add(Cursor2_End);
                                Connector connectorOne = new Connector();
                                connectorOne.ConnectorStroke = new Stroke(LinePointColle);
                                connectorOne.ConnectorStroke.DrawingAttributes.Height = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Width = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                connectorOne.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                WorkSpace.Strokes.Add(connectorOne.ConnectorStroke);
                                LastStroke = connectorOne.ConnectorStroke;
                            }
                            else
                            {
                                // Pointer below or level: the first leg starts 27 below
                                // StartPoint. Example with StartPoint (200,100) and pointer
                                // (190,300): points (200,127) and (200,300), with barbs (203,294)
                                // and (197,294), since the 10 column gap is within 20.
                                Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 27);
                                Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                                LineEnd = new StylusPoint(Line_Start.X, EndPoint.Y);
                                LinePointColle.Add(Line_Start);
                                LinePointColle.Add(Line_End);
                                if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                                {
                                    LinePointColle.Add(LineEnd);
                                    LinePointColle.Add(new StylusPoint(EndPoint.X, EndPoint.Y));
                                    Cursor1_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor2_Start = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    // Tip at the pointer, with barbs on the side facing back
                                    // toward StartPoint's column.
                                    if (EndPoint.X > StartPoint.X)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X - 6;
                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X - 6;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X + 6;
                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X + 6;
                                    }
                                }
                                else
                                {
                                    Cursor1_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor2_Start = new StylusPoint(Line_End.X, Line_End.Y);
                                    Cursor1_End.Y = Line_End.Y - 6;
                                    Cursor1_End.X = Line_End.X + 3;
                                    Cursor2_End.Y = Line_End.Y - 6;
                                    Cursor2_End.X = Line_End.X - 3;
                                }
                                LinePointColle.Add(Cursor1_Start);
                                LinePointColle.Add(Cursor1_End);
                                LinePointColle.Add(Cursor2_Start);
                                LinePointColle.Add(Cursor2_End);
                                Connector connectorOne = new Connector();
                                connectorOne.ConnectorStroke = new Stroke(LinePointColle);
                                connectorOne.ConnectorStroke.DrawingAttributes.Height = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Width = 4;
                                connectorOne.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                connectorOne.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                WorkSpace.Strokes.Add(connectorOne.ConnectorStroke);
                                // Whichever of the preview branches ran, LastStroke now names the
                                // stroke to remove on the next move.
                                LastStroke = connectorOne.ConnectorStroke;
                            }
                        }
                    }
                }
                // Drag rerouting. While an item is being dragged, its connectors are rebuilt on
                // every move from the current InkCanvas positions of both ends. ItemMoveType
                // selects the kind of item: 1 for an ActionRectangle, 2 for a LoopItemVerLabView.
                if (_isDragging)
                {
                    // MoveTarget must be an ActionRectangle when ItemMoveType is 1. Otherwise the
                    // as-cast yields null, and reading Item_be_Connected throws a
                    // NullReferenceException.
                    if (ItemMoveType == 1)
                    {
                        ActionRectangle Movetarget = MoveTarget as ActionRectangle;
                        // Incoming connector. TargetConnectorLocation1 is the parent's anchor and
                        // TargetConnectorLocation2 the moved rectangle's. The route runs from 1 to
                        // 2, and the arrow lands at the moved rectangle.
                        if (Movetarget.Item_be_Connected)
                        {
                            // P1s and P1e bound the first leg; P2 and P3 are the two arrow barbs,
                            // with P2s and P3s set to the tip. They start at their default values,
                            // and each branch assigns every one it appends.
                            StylusPoint P1s = new StylusPoint();
                            StylusPoint P1e = new StylusPoint();
                            StylusPoint P2s = new StylusPoint();
                            StylusPoint P2e = new StylusPoint();
                            StylusPoint P3s = new StylusPoint();
                            StylusPoint P3e = new StylusPoint();
                            // Removes whatever stroke _Item_Connected_From currently holds and the
                            // previous replacement recorded in Last_Up_Stroke. If ConnectionType
                            // matches neither case below, both are removed and nothing is drawn in
                            // their place.
                            this.WorkSpace.Strokes.Remove(_Item_Connected_From.ConnectorStroke);
                            if (Last_Up_Stroke != null)
                            {
                                this.WorkSpace.Strokes.Remove(Last_Up_Stroke);
                            }
                            // AB: the parent is an ActionRectangle. Both anchors are the item's
                            // InkCanvas Left plus 48 and Top plus 27, so a rectangle at Left 200,
                            // Top 100 has anchor (248,127).
                            if (_Item_Connected_From.ConnectionType == ConnectorType.AB)
                            {
                                ActionRectangle tempTarget = _Item_Connected_From.Parent as ActionRectangle;
                                Point TargetConnectorLocation1 = new Point(InkCanvas.GetLeft(tempTarget) + 48, InkCanvas.GetTop(tempTarget) + 27);
                                Point TargetConnectorLocation2 = new Point(InkCanvas.GetLeft(Movetarget) + 48, InkCanvas.GetTop(Movetarget) + 27);
                                // Same dominant-axis choice as the preview, measured between the
                                // two anchors; a tie takes the vertical route.
                                if (Math.Abs(TargetConnectorLocation1.X - TargetConnectorLocation2.X) > Math.Abs(TargetConnectorLocation1.Y - TargetConnectorLocation2.Y))
                                {
                                    // Moved rectangle right of its parent: the route leaves 48 to
                                    // the right of the parent's anchor and runs along the parent's
                                    // row.
                                    if (TargetConnectorLocation1.X < TargetConnectorLocation2.X)
                                    {
                                        P1s = new StylusPoint(TargetConnectorLocation1.X + 48, TargetConnectorLocation1.Y);
                                        P1e = new StylusPoint(TargetConnectorLocation2.X, P1s.Y);
                                        LineEnd = P1e;
                                        LinePointColle = new StylusPointCollection();
                                        // If the anchors' rows differ by more than 20, the route
                                        // turns at the moved anchor's X and descends or climbs to
                                        // a point 27 short of that anchor.
                                        if (Math.Abs(TargetConnectorLocation1.Y - TargetConnectorLocation2.Y) > 20)
                                        {
                                            // Moved item lower: the end is 27 above its anchor and
                                            // the arrow points down. Example with parent anchor
                                            // (100,100) and moved anchor (400,200): points
                                            // (148,100), (400,100) twice, (400,173), then tip
                                            // (400,173) with barbs (397,167) and (403,167).
                                            if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                            {
                                                // Changing TargetConnectorLocation2 affects only
                                                // this local Point; the moved item's position on the
                                                // canvas is untouched.
                                                TargetConnectorLocation2.Y -= 27;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 6;
                                                P2e.X = TargetConnectorLocation2.X - 3;
                                                P3e.Y = TargetConnectorLocation2.Y - 6;
                                                P3e.X = TargetConnectorLocation2.X + 3;
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                            else
                                            {
                                                // Moved item higher: the end is 27 below its anchor
                                                // and the barbs sit 6 lower still, so the V points
                                                // up. Parent (100,300) and moved (400,100) end at
                                                // (400,127) with barbs (397,133) and (403,133).
                                                TargetConnectorLocation2.Y += 27;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P2e.Y = TargetConnectorLocation2.Y + 6;
                                                P2e.X = TargetConnectorLocation2.X - 3;
                                                P3e.Y = TargetConnectorLocation2.Y + 6;
                                                P3e.X = TargetConnectorLocation2.X + 3;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);

                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: one horizontal leg ends 48 left of
                                            // the moved anchor, with a rightward arrow. Parent
                                            // (100,100) and moved (400,110) give points (148,100)
                                            // and (352,100), with barbs (346,97) and (346,103).
                                            // The leg stays on the parent's row, so up to 20 of
                                            // vertical offset is absorbed.
                                            TargetConnectorLocation2.X -= 48;
                                            P1e = new StylusPoint(TargetConnectorLocation2.X, P1s.Y);
                                            P3s = P1e;
                                            P2s = P1e;
                                            P2e.Y = P1e.Y - 3;
                                            P2e.X = P1e.X - 6;
                                            P3e.Y = P1e.Y + 3;
                                            P3e.X = P1e.X - 6;
                                            LinePointColle.Add(P1s);
                                            LinePointColle.Add(P1e);
                                            LinePointColle.Add(P3s);
                                            LinePointColle.Add(P2e);
                                            LinePointColle.Add(P2s);
                                            LinePointColle.Add(P3e);
                                        }
                                        // The new stroke is stored on the moved rectangle's
                                        // _connect_from connector and in Last_Up_Stroke, which the
                                        // next move removes before rerouting again.
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved rectangle left of its parent: the route leaves 48
                                        // left of the parent's anchor.
                                        P1s = new StylusPoint(TargetConnectorLocation1.X - 48, TargetConnectorLocation1.Y);
                                        P1e = new StylusPoint(TargetConnectorLocation2.X, P1s.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation1.Y - TargetConnectorLocation2.Y) > 20)
                                        {
                                            if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                            {
                                                // Example with parent anchor (500,100) and moved
                                                // anchor (100,200): points (452,100), (100,100)
                                                // twice, end (100,173), with barbs (97,167) and
                                                // (103,167).
                                                TargetConnectorLocation2.Y -= 27;
                                                LineEnd = P1e;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 6;
                                                P2e.X = TargetConnectorLocation2.X - 3;
                                                P3e.Y = TargetConnectorLocation2.Y - 6;
                                                P3e.X = TargetConnectorLocation2.X + 3;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                            else
                                            {
                                                // Moved item higher than the parent: the end is 27
                                                // below its anchor and the arrow points up.
                                                TargetConnectorLocation2.Y += 27;
                                                LineEnd = P1e;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y + 6;
                                                P2e.X = TargetConnectorLocation2.X - 3;
                                                P3e.Y = TargetConnectorLocation2.Y + 6;
                                                P3e.X = TargetConnectorLocation2.X + 3;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20 on a leftward route: the end is 48
                                            // right of the moved anchor and the arrow points left.
                                            // Parent (500,100) and moved (100,110) give points
                                            // (452,100) and (148,100), with barbs (154,97) and
                                            // (154,103).
                                            TargetConnectorLocation2.X += 48;
                                            P1e = new StylusPoint(TargetConnectorLocation2.X, P1s.Y);
                                            P3s = P1e;
                                            P2s = P1e;
                                            P2e.Y = P1e.Y - 3;
                                            P2e.X = P1e.X + 6;
                                            P3e.Y = P1e.Y + 3;
                                            P3e.X = P1e.X + 6;
                                            LinePointColle.Add(P1s);
                                            LinePointColle.Add(P1e);
                                            LinePointColle.Add(P3s);
                                            LinePointColle.Add(P2e);
                                            LinePointColle.Add(P2s);
                                            LinePointColle.Add(P3e);

                                        }
                                        // Same storage pair as the rightward case: _connect_from
                                        // holds the stroke and Last_Up_Stroke marks it for
                                        // removal.
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                }
                                else
                                {
                                    // Vertical-first reroute. Parent lower than the moved
                                    // rectangle: the route leaves 27 above the parent's anchor and
                                    // climbs to the moved anchor's row.
                                    if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                    {
                                        P1s = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y - 27);
                                        P1e = new StylusPoint(P1s.X, TargetConnectorLocation2.Y);
                                        LinePointColle = new StylusPointCollection();
                                        // Columns more than 20 apart add a horizontal leg that
                                        // stops 48 short of the moved anchor, on the side facing
                                        // the parent.
                                        if (Math.Abs(TargetConnectorLocation1.X - TargetConnectorLocation2.X) > 20)
                                        {
                                            if (TargetConnectorLocation2.X > TargetConnectorLocation1.X)
                                            {
                                                // Moved item to the right. Parent (100,400) and
                                                // moved (300,100) give points (100,373), (100,100)
                                                // twice, end (252,100), with barbs (246,97) and
                                                // (246,103).
                                                TargetConnectorLocation2.X -= 48;
                                                LineEnd = P1e;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 3;
                                                P2e.X = TargetConnectorLocation2.X - 6;
                                                P3e.Y = TargetConnectorLocation2.Y + 3;
                                                P3e.X = TargetConnectorLocation2.X - 6;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                            else
                                            {
                                                // Moved item to the left: the end is 48 right of its
                                                // anchor, with barbs 6 further right so the V points
                                                // left.
                                                TargetConnectorLocation2.X += 48;
                                                LineEnd = P1e;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 3;
                                                P2e.X = TargetConnectorLocation2.X + 6;
                                                P3e.Y = TargetConnectorLocation2.Y + 3;
                                                P3e.X = TargetConnectorLocation2.X + 6;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 20: a single vertical leg ends 27
                                            // below the moved anchor, with the arrow pointing up.
                                            // Parent (100,400) and moved (110,100) give points
                                            // (100,373) and (100,127), with barbs (103,133) and
                                            // (97,133).
                                            TargetConnectorLocation2.Y += 27;
                                            P1e = new StylusPoint(P1s.X, TargetConnectorLocation2.Y);
                                            P3s = P1e;
                                            P2s = P1e;
                                            P2e.Y = P1e.Y + 6;
                                            P2e.X = P1e.X + 3;
                                            P3e.Y = P1e.Y + 6;
                                            P3e.X = P1e.X - 3;
                                            LinePointColle.Add(P1s);
                                            LinePointColle.Add(P1e);
                                            LinePointColle.Add(P3s);
                                            LinePointColle.Add(P2e);
                                            LinePointColle.Add(P2s);
                                            LinePointColle.Add(P3e);
                                        }
                                        // Stored on _connect_from and Last_Up_Stroke, as in the
                                        // horizontal branches.
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Parent above or level with the moved rectangle: the
                                        // route leaves 27 below the parent's anchor and descends.
                                        P1s = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y + 27);
                                        P1e = new StylusPoint(P1s.X, TargetConnectorLocation2.Y);
                                        LineEnd = P1e;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation1.X - TargetConnectorLocation2.X) > 20)
                                        {
                                            // Example with parent (100,100) and moved (300,400):
                                            // points (100,127), (100,400) twice, end (252,400),
                                            // with a rightward arrow.
                                            if (TargetConnectorLocation2.X > TargetConnectorLocation1.X)
                                            {
                                                TargetConnectorLocation2.X -= 48;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 3;
                                                P2e.X = TargetConnectorLocation2.X - 6;
                                                P3e.Y = TargetConnectorLocation2.Y + 3;
                                                P3e.X = TargetConnectorLocation2.X - 6;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation2.X += 48;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 3;
                                                P2e.X = TargetConnectorLocation2.X + 6;
                                                P3e.Y = TargetConnectorLocation2.Y + 3;
                                                P3e.X = TargetConnectorLocation2.X + 6;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 20: a single leg ends 27 above the
                                            // moved anchor, with the arrow pointing down. Parent
                                            // (100,100) and moved (90,400) give points (100,127)
                                            // and (100,373), with barbs (103,367) and (97,367).
                                            TargetConnectorLocation2.Y -= 27;
                                            P1e = new StylusPoint(P1s.X, TargetConnectorLocation2.Y);
                                            P3s = P1e;
                                            P2s = P1e;
                                            P2e.Y = P1e.Y - 6;
                                            P2e.X = P1e.X + 3;
                                            P3e.Y = P1e.Y - 6;
                                            P3e.X = P1e.X - 3;
                                            LinePointColle.Add(P1s);
                                            LinePointColle.Add(P1e);
                                            LinePointColle.Add(P3s);
                                            LinePointColle.Add(P2e);
                                            LinePointColle.Add(P2s);
                                            LinePointColle.Add(P3e);
                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                }
                            }
                            else if (_Item_Connected_From.ConnectionType == ConnectorType.EndNormal_AB)
                            {
                                LoopItemVerLabView tempTarget = _Item_Connected_From.Parent as LoopItemVerLabView;
                                // A loop item at Left 0, Top 0 has anchor (120,100).
                                Point TargetConnectorLocation1 = new Point(InkCanvas.GetLeft(tempTarget) + 120, InkCanvas.GetTop(tempTarget) + 100);
                                Point TargetConnectorLocation2 = new Point(InkCanvas.GetLeft(Movetarget) + 48, InkCanvas.GetTop(Movetarget) + 27);
                                if (Math.Abs(TargetConnectorLocation1.X - TargetConnectorLocation2.X) > Math.Abs(TargetConnectorLocation1.Y - TargetConnectorLocation2.Y))
                                {
                                    if (TargetConnectorLocation1.X < TargetConnectorLocation2.X)
                                    {
                                        // Example with loop anchor (120,100) and moved anchor
                                        // (600,300): 480 against 200 picks horizontal. The points
                                        // are (240,100), (600,100) twice, end (600,273), with
                                        // barbs (597,267) and (603,267).
                                        P1s = new StylusPoint(TargetConnectorLocation1.X + 120, TargetConnectorLocation1.Y);
                                        LinePointColle = new StylusPointCollection();
                                        P1e = new StylusPoint(TargetConnectorLocation2.X, P1s.Y);
                                        LineEnd = P1e;
                                        if (Math.Abs(TargetConnectorLocation1.Y - TargetConnectorLocation2.Y) > 20)
                                        {
                                            if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                            {
                                                TargetConnectorLocation2.Y -= 27;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 6;
                                                P2e.X = TargetConnectorLocation2.X - 3;
                                                P3e.Y = TargetConnectorLocation2.Y - 6;
                                                P3e.X = TargetConnectorLocation2.X + 3;
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation2.Y += 27;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P2e.Y = TargetConnectorLocation2.Y + 6;
                                                P2e.X = TargetConnectorLocation2.X - 3;
                                                P3e.Y = TargetConnectorLocation2.Y + 6;
                                                P3e.X = TargetConnectorLocation2.X + 3;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);

                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: the end is 48 left of the moved
                                            // anchor, with a rightward arrow. Loop anchor
                                            // (120,100) and moved (600,110) give points (240,100)
                                            // and (552,100).
                                            TargetConnectorLocation2.X -= 48;
                                            P1e = new StylusPoint(TargetConnectorLocation2.X, P1s.Y);
                                            P3s = P1e;
                                            P2s = P1e;
                                            P2e.Y = P1e.Y - 3;
                                            P2e.X = P1e.X - 6;
                                            P3e.Y = P1e.Y + 3;
                                            P3e.X = P1e.X - 6;
                                            LinePointColle.Add(P1s);
                                            LinePointColle.Add(P1e);
                                            LinePointColle.Add(P3s);
                                            LinePointColle.Add(P2e);
                                            LinePointColle.Add(P2s);
                                            LinePointColle.Add(P3e);
                                        }
                                        // Stored on the moved rectangle's _connect_from and in
                                        // Last_Up_Stroke.
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved rectangle left of the loop parent: the route
                                        // leaves 120 left of the parent's anchor. Loop (720,100)
                                        // and moved (100,300) give points (600,100), (100,100)
                                        // twice, end (100,273).
                                        P1s = new StylusPoint(TargetConnectorLocation1.X - 120, TargetConnectorLocation1.Y);
                                        P1e = new StylusPoint(TargetConnectorLocation2.X, P1s.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation1.Y - TargetConnectorLocation2.Y) > 20)
                                        {
                                            if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                            {
                                                TargetConnectorLocation2.Y -= 27;
                                                LineEnd = P1e;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 6;
                                                P2e.X = TargetConnectorLocation2.X - 3;
                                                P3e.Y = TargetConnectorLocation2.Y - 6;
                                                P3e.X = TargetConnectorLocation2.X + 3;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation2.Y += 27;
                                                LineEnd = P1e;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y + 6;
                                                P2e.X = TargetConnectorLocation2.X - 3;
                                                P3e.Y = TargetConnectorLocation2.Y + 6;
                                                P3e.X = TargetConnectorLocation2.X + 3;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: the end is 48 right of the moved
                                            // anchor and the arrow points left.
                                            TargetConnectorLocation2.X += 48;
                                            P1e = new StylusPoint(TargetConnectorLocation2.X, P1s.Y);
                                            P3s = P1e;
                                            P2s = P1e;
                                            P2e.Y = P1e.Y - 3;
                                            P2e.X = P1e.X + 6;
                                            P3e.Y = P1e.Y + 3;
                                            P3e.X = P1e.X + 6;
                                            LinePointColle.Add(P1s);
                                            LinePointColle.Add(P1e);
                                            LinePointColle.Add(P3s);
                                            LinePointColle.Add(P2e);
                                            LinePointColle.Add(P2s);
                                            LinePointColle.Add(P3e);

                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                }
                                else
                                {
                                    if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                    {
                                        // Vertical-first, parent lower: the route leaves 100 above
                                        // the loop anchor. Loop (120,600) and moved (300,100) give
                                        // points (120,500), (120,100) twice, end (252,100), with a
                                        // rightward arrow.
                                        P1s = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y - 100);
                                        P1e = new StylusPoint(P1s.X, TargetConnectorLocation2.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation1.X - TargetConnectorLocation2.X) > 20)
                                        {
                                            if (TargetConnectorLocation2.X > TargetConnectorLocation1.X)
                                            {
                                                TargetConnectorLocation2.X -= 48;
                                                LineEnd = P1e;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 3;
                                                P2e.X = TargetConnectorLocation2.X - 6;
                                                P3e.Y = TargetConnectorLocation2.Y + 3;
                                                P3e.X = TargetConnectorLocation2.X - 6;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation2.X += 48;
                                                LineEnd = P1e;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 3;
                                                P2e.X = TargetConnectorLocation2.X + 6;
                                                P3e.Y = TargetConnectorLocation2.Y + 3;
                                                P3e.X = TargetConnectorLocation2.X + 6;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 20: the end is 27 below the moved
                                            // anchor and the arrow points up.
                                            TargetConnectorLocation2.Y += 27;
                                            P1e = new StylusPoint(P1s.X, TargetConnectorLocation2.Y);
                                            P3s = P1e;
                                            P2s = P1e;
                                            P2e.Y = P1e.Y + 6;
                                            P2e.X = P1e.X + 3;
                                            P3e.Y = P1e.Y + 6;
                                            P3e.X = P1e.X - 3;
                                            LinePointColle.Add(P1s);
                                            LinePointColle.Add(P1e);
                                            LinePointColle.Add(P3s);
                                            LinePointColle.Add(P2e);
                                            LinePointColle.Add(P2s);
                                            LinePointColle.Add(P3e);
                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Parent above or level: the route leaves 100 below the
                                        // loop anchor and descends to the moved anchor's row.
                                        P1s = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y + 100);
                                        P1e = new StylusPoint(P1s.X, TargetConnectorLocation2.Y);
                                        LineEnd = P1e;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation1.X - TargetConnectorLocation2.X) > 20)
                                        {
                                            if (TargetConnectorLocation2.X > TargetConnectorLocation1.X)
                                            {
                                                TargetConnectorLocation2.X -= 48;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 3;
                                                P2e.X = TargetConnectorLocation2.X - 6;
                                                P3e.Y = TargetConnectorLocation2.Y + 3;
                                                P3e.X = TargetConnectorLocation2.X - 6;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation2.X += 48;
                                                LineStart = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y);
                                                P3s = LineStart;
                                                P2s = LineStart;
                                                P2e.Y = TargetConnectorLocation2.Y - 3;
                                                P2e.X = TargetConnectorLocation2.X + 6;
                                                P3e.Y = TargetConnectorLocation2.Y + 3;
                                                P3e.X = TargetConnectorLocation2.X + 6;
                                                LinePointColle.Add(P1s);
                                                LinePointColle.Add(P1e);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(P3s);
                                                LinePointColle.Add(P2e);
                                                LinePointColle.Add(P2s);
                                                LinePointColle.Add(P3e);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 20: the end is 27 above the moved
                                            // anchor and the arrow points down. Loop (120,100) and
                                            // moved (130,500) give points (120,200) and (120,473),
                                            // with barbs (123,467) and (117,467).
                                            TargetConnectorLocation2.Y -= 27;
                                            P1e = new StylusPoint(P1s.X, TargetConnectorLocation2.Y);
                                            P3s = P1e;
                                            P2s = P1e;
                                            P2e.Y = P1e.Y - 6;
                                            P2e.X = P1e.X + 3;
                                            P3e.Y = P1e.Y - 6;
                                            P3e.X = P1e.X - 3;
                                            LinePointColle.Add(P1s);
                                            LinePointColle.Add(P1e);
                                            LinePointColle.Add(P3s);
                                            LinePointColle.Add(P2e);
                                            LinePointColle.Add(P2s);
                                            LinePointColle.Add(P3e);
                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                }
                            }
                        }
                        // Outgoing connector, checked independently of the incoming one, so a
                        // rectangle with both has both strokes rebuilt in the same move.
                        // TargetConnectorLocation2 is now the moved rectangle and
                        // TargetConnectorLocation1 the child. The route runs from 2 to 1, and the
                        // arrow lands at the child.
                        if (Movetarget.Item_Connected)
                        {
                            // The shared route points are reset first, so values left by the
                            // preview or the incoming reroute cannot carry into this route.
                            Line_Start = new StylusPoint();
                            Line_End = new StylusPoint();
                            Cursor1_Start = new StylusPoint();
                            Cursor1_End = new StylusPoint();
                            Cursor2_Start = new StylusPoint();
                            Cursor2_End = new StylusPoint();
                            // Removes the stroke _Item_Connected_To holds and the last outgoing
                            // replacement. Last_Down_Stroke is kept apart from Last_Up_Stroke, so
                            // the incoming and outgoing redraws never remove each other's strokes.
                            // A ConnectionType matching neither case below leaves no outgoing
                            // stroke drawn.
                            this.WorkSpace.Strokes.Remove(_Item_Connected_To.ConnectorStroke);
                            if (Last_Down_Stroke != null)
                            {
                                this.WorkSpace.Strokes.Remove(Last_Down_Stroke);
                            }
                            // AB: the child is an ActionRectangle, and both anchors use the 48 and
                            // 27 offsets.
                            if (_Item_Connected_To.ConnectionType == ConnectorType.AB)
                            {
                                ActionRectangle tempTarget = _Item_Connected_To.Child as ActionRectangle;
                                Point TargetConnectorLocation1 = new Point(InkCanvas.GetLeft(tempTarget) + 48, InkCanvas.GetTop(tempTarget) + 27);
                                Point TargetConnectorLocation2 = new Point(InkCanvas.GetLeft(Movetarget) + 48, InkCanvas.GetTop(Movetarget) + 27);
                                if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y))
                                {
                                    // Moved rectangle left of its child: the route leaves 48 right
                                    // of the moved anchor. Example with moved (100,100) and child
                                    // (400,200): points (148,100), (400,100) twice, end (400,173),
                                    // with barbs (397,167) and (403,167).
                                    if (TargetConnectorLocation2.X < TargetConnectorLocation1.X)
                                    {
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X + 48, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 20)
                                        {
                                            // Child lower: the end is 27 above the child's anchor
                                            // and the arrow points down. Otherwise the end is 27
                                            // below and the arrow points up.
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 27;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                // Child higher: moved (100,300) and child (400,100)
                                                // end at (400,127), with barbs (397,133) and
                                                // (403,133).
                                                TargetConnectorLocation1.Y += 27;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);

                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: one leg ends 48 left of the child's
                                            // anchor, with a rightward arrow. Moved (100,100) and
                                            // child (400,115) give points (148,100) and (352,100).
                                            TargetConnectorLocation1.X -= 48;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X - 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X - 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        // Stored on _Item_Connected_To and in Last_Down_Stroke for
                                        // removal on the next move.
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved rectangle right of its child: the route leaves 48
                                        // left of the moved anchor. Moved (500,100) and child
                                        // (100,200) give points (452,100), (100,100) twice, end
                                        // (100,173).
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X - 48, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 20)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 27;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 27;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: the end is 48 right of the child's
                                            // anchor and the arrow points left, with barbs 6
                                            // further right.
                                            TargetConnectorLocation1.X += 48;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X + 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X + 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);

                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }
                                else
                                {
                                    // Vertical-first, moved rectangle lower than the child: the
                                    // route leaves 27 above the moved anchor and climbs to the
                                    // child's row.
                                    if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                    {
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y - 27);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 20)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                // Child to the right: the end is 48 left of the
                                                // child's anchor. Moved (100,400) and child
                                                // (300,100) give points (100,373), (100,100) twice,
                                                // end (252,100), with barbs (246,97) and (246,103).
                                                TargetConnectorLocation1.X -= 48;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                // Child to the left: the end is 48 right of its
                                                // anchor, with barbs 6 to the right.
                                                TargetConnectorLocation1.X += 48;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 20: the end is 27 below the child's
                                            // anchor and the arrow points up. Moved (100,400) and
                                            // child (110,100) give points (100,373) and (100,127).
                                            TargetConnectorLocation1.Y += 27;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y + 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y + 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved rectangle above or level with the child: the route
                                        // leaves 27 below the moved anchor and descends.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y + 27);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 20)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 48;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 48;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 20: the end is 27 above the child's
                                            // anchor and the arrow points down. Moved (100,100)
                                            // and child (90,400) give points (100,127) and
                                            // (100,373), with barbs (103,367) and (97,367).
                                            TargetConnectorLocation1.Y -= 27;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y - 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }
                            }
                            else if (_Item_Connected_To.ConnectionType == ConnectorType.OnlyEnd_Normal)
                            {
                                LoopItemVerLabView tempTarget = _Item_Connected_To.Child as LoopItemVerLabView;
                                Point TargetConnectorLocation1 = new Point(InkCanvas.GetLeft(tempTarget) + 120, InkCanvas.GetTop(tempTarget) + 100);
                                Point TargetConnectorLocation2 = new Point(InkCanvas.GetLeft(Movetarget) + 48, InkCanvas.GetTop(Movetarget) + 27);
                                if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y))
                                {
                                    if (TargetConnectorLocation2.X < TargetConnectorLocation1.X)
                                    {
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X + 48, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        // Example with moved (100,100) and child anchor (500,300):
                                        // points (148,100), (500,100) twice, end (500,200), with
                                        // barbs (497,194) and (503,194). With the child at
                                        // (500,130) the 30 row gap is within 40, giving one leg to
                                        // (380,100).
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 40)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 100;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                // Child higher: the end is 100 below its anchor and
                                                // the arrow points up.
                                                TargetConnectorLocation1.Y += 100;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);

                                            }
                                        }
                                        else
                                        {
                                            // Rows within 40: one leg ends 120 left of the child's
                                            // anchor, with a rightward arrow.
                                            TargetConnectorLocation1.X -= 120;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X - 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X - 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        // Stored on _Item_Connected_To and in Last_Down_Stroke.
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved rectangle right of the loop child: the route
                                        // leaves 48 left of the moved anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X - 48, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LinePointColle = new StylusPointCollection();
                                        // In this branch the vertical leg is added once the rows
                                        // differ by more than 20. Moved (600,100) and child
                                        // (120,400) give points (552,100), (120,100) twice, end
                                        // (120,300), with barbs (117,294) and (123,294).
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 20)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 100;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 100;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: the end is 120 right of the child's
                                            // anchor and the arrow points left.
                                            TargetConnectorLocation1.X += 120;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X + 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X + 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);

                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }
                                else
                                {
                                    // Vertical-first, moved rectangle lower than the loop child:
                                    // the route leaves 27 above the moved anchor. The second leg
                                    // needs a column gap over 40 and stops 120 short of the
                                    // child's anchor.
                                    if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                    {
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y - 27);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 40)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                // Example with moved (100,600) and child (500,100):
                                                // points (100,573), (100,100) twice, end (380,100),
                                                // with barbs (374,97) and (374,103).
                                                TargetConnectorLocation1.X -= 120;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 120;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 40: the end is 100 below the child's
                                            // anchor and the arrow points up.
                                            TargetConnectorLocation1.Y += 100;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y + 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y + 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved rectangle above or level: the route leaves 27
                                        // below the moved anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y + 27);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 40)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 120;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 120;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 40: the end is 100 above the child's
                                            // anchor and the arrow points down. Moved (120,100)
                                            // and child (140,600) give points (120,127) and
                                            // (120,500), with barbs (123,494) and (117,494).
                                            TargetConnectorLocation1.Y -= 100;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y - 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }
                            }
                        }
                    }
                    // Type 2 moves a LoopItemVerLabView and is tested with a separate if.
                    // MoveTarget must be a LoopItemVerLabView here, or reading Item_Be_Connected
                    // throws. The moved item's anchor is Left plus 120, Top plus 100.
                    if (ItemMoveType == 2)
                    {
                        LoopItemVerLabView Movetarget = MoveTarget as LoopItemVerLabView;
                        // Incoming connector. Here TargetConnectorLocation1 is the moved loop item
                        // and TargetConnectorLocation2 the parent, the reverse of the type 1
                        // naming. The route runs from 2 to 1, and the arrow lands at the moved
                        // item.
                        if (Movetarget.Item_Be_Connected)
                        {
                            // Same removal pair as the type 1 incoming case, so a ConnectionType
                            // matching neither case below leaves no stroke.
                            this.WorkSpace.Strokes.Remove(_Item_Connected_From.ConnectorStroke);
                            if (Last_Up_Stroke != null)
                            {
                                this.WorkSpace.Strokes.Remove(Last_Up_Stroke);
                            }
                            // OnlyEnd_Normal: the parent is an ActionRectangle. The route leaves
                            // it with 48 or 27 and ends 120 or 100 short of the moved loop anchor.
                            if (_Item_Connected_From.ConnectionType == ConnectorType.OnlyEnd_Normal)
                            {
                                ActionRectangle tempTarget = _Item_Connected_From.Parent as ActionRectangle;
                                Point TargetConnectorLocation1 = new Point(InkCanvas.GetLeft(Movetarget) + 120, InkCanvas.GetTop(Movetarget) + 100);
                                Point TargetConnectorLocation2 = new Point(InkCanvas.GetLeft(tempTarget) + 48, InkCanvas.GetTop(tempTarget) + 27);
                                if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y))
                                {
                                    // Parent left of the moved item: the route leaves 48 right of
                                    // the parent's anchor. Parent (100,100) and loop anchor
                                    // (600,300) give points (148,100), (600,100) twice, end
                                    // (600,200), with barbs (597,194) and (603,194).
                                    if (TargetConnectorLocation2.X < TargetConnectorLocation1.X)
                                    {
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X + 48, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        // This branch adds the vertical leg once the rows differ
                                        // by more than 20.
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 20)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 100;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 100;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: one leg ends 120 left of the loop
                                            // anchor, with a rightward arrow.
                                            TargetConnectorLocation1.X -= 120;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X - 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X - 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        // Stored on the moved item's _connect_from and in
                                        // Last_Up_Stroke.
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Parent right of the moved item: the route leaves 48 left
                                        // of the parent's anchor, and this branch uses a threshold
                                        // of 40.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X - 48, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 40)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 100;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 100;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 40: the end is 120 right of the loop
                                            // anchor and the arrow points left. Parent (700,100)
                                            // and loop (120,130) give points (652,100) and
                                            // (240,100), with barbs (246,97) and (246,103).
                                            TargetConnectorLocation1.X += 120;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X + 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X + 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);

                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                }
                                else
                                {
                                    // Vertical-first, parent lower than the moved loop item: the
                                    // route leaves 27 above the parent's anchor and climbs to the
                                    // loop anchor's row.
                                    if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                    {
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y - 27);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 40)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                // Loop item right of the parent: the end is 120 left
                                                // of the loop anchor. Parent (100,600) and loop
                                                // (500,100) give points (100,573), (100,100) twice,
                                                // end (380,100).
                                                TargetConnectorLocation1.X -= 120;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 120;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 40: the end is 100 below the loop
                                            // anchor and the arrow points up.
                                            TargetConnectorLocation1.Y += 100;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y + 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y + 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Parent above or level: the route leaves 27 below the
                                        // parent's anchor and descends.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y + 27);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 40)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 120;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 120;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 40: the end is 100 above the loop
                                            // anchor and the arrow points down.
                                            TargetConnectorLocation1.Y -= 100;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y - 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                }
                            }
                            // OnlyEnd_Loop is checked with its own if after the OnlyEnd_Normal
                            // case. Both ends are loop items, so every offset is 120 or 100 and
                            // every second-leg threshold is 40.
                            if (_Item_Connected_From.ConnectionType == ConnectorType.OnlyEnd_Loop)
                            {
                                LoopItemVerLabView tempTarget = _Item_Connected_From.Parent as LoopItemVerLabView;
                                Point TargetConnectorLocation1 = new Point(InkCanvas.GetLeft(Movetarget) + 120, InkCanvas.GetTop(Movetarget) + 100);
                                Point TargetConnectorLocation2 = new Point(InkCanvas.GetLeft(tempTarget) + 120, InkCanvas.GetTop(tempTarget) + 100);
                                if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y))
                                {
                                    if (TargetConnectorLocation2.X < TargetConnectorLocation1.X)
                                    {
                                        // Example with parent loop anchor (120,100) and moved loop
                                        // anchor (720,300): points (240,100), (720,100) twice, end
                                        // (720,200), with barbs (717,194) and (723,194).
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X + 120, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 40)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 100;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 100;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);

                                            }
                                        }
                                        else
                                        {
                                            // Rows within 40: one leg ends 120 left of the moved
                                            // anchor, with a rightward arrow.
                                            TargetConnectorLocation1.X -= 120;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X - 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X - 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Parent right of the moved item: the route leaves 120
                                        // left of the parent's anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X - 120, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 40)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 100;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 100;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 40: the end is 120 right of the moved
                                            // anchor and the arrow points left.
                                            TargetConnectorLocation1.X += 120;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X + 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X + 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);

                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                }
                                else
                                {
                                    if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                    {
                                        // Vertical-first, parent lower: the route leaves 100 above
                                        // the parent's anchor. Parent (120,700) and moved
                                        // (520,100) give points (120,600), (120,100) twice, end
                                        // (400,100).
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y - 100);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 40)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 120;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 120;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 40: the end is 100 below the moved
                                            // anchor and the arrow points up.
                                            TargetConnectorLocation1.Y += 100;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y + 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y + 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Parent above or level: the route leaves 100 below the
                                        // parent's anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y + 100);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 40)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 120;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 120;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 40: the end is 100 above the moved
                                            // anchor and the arrow points down.
                                            TargetConnectorLocation1.Y -= 100;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y - 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        Movetarget._connect_from.ConnectorStroke = new Stroke(LinePointColle);
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        Movetarget._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(Movetarget._connect_from.ConnectorStroke);
                                        Last_Up_Stroke = Movetarget._connect_from.ConnectorStroke;
                                    }
                                }
                            }
                        }
                        // Outgoing connector of the moved loop item, checked independently of the
                        // incoming one. TargetConnectorLocation2 is the moved item and
                        // TargetConnectorLocation1 the child; the route runs from 2 to 1.
                        if (Movetarget.Item_Connected)
                        {
                            // The shared route points are reset before building, as in the type 1
                            // outgoing case.
                            Line_Start = new StylusPoint();
                            Line_End = new StylusPoint();
                            Cursor1_Start = new StylusPoint();
                            Cursor1_End = new StylusPoint();
                            Cursor2_Start = new StylusPoint();
                            Cursor2_End = new StylusPoint();
                            // Removes the stroke held by _Item_Connected_To and the last outgoing
                            // replacement in Last_Down_Stroke.
                            this.WorkSpace.Strokes.Remove(_Item_Connected_To.ConnectorStroke);
                            if (Last_Down_Stroke != null)
                            {
                                this.WorkSpace.Strokes.Remove(Last_Down_Stroke);
                            }
                            // EndNormal_AB: the child is an ActionRectangle. The route leaves the
                            // moved loop item with 120 or 100 and ends 48 or 27 short of the
                            // child's anchor; the thresholds are 20.
                            if (_Item_Connected_To.ConnectionType == ConnectorType.EndNormal_AB)
                            {
                                ActionRectangle tempTarget = _Item_Connected_To.Child as ActionRectangle;
                                Point TargetConnectorLocation1 = new Point(InkCanvas.GetLeft(tempTarget) + 48, InkCanvas.GetTop(tempTarget) + 27);
                                Point TargetConnectorLocation2 = new Point(InkCanvas.GetLeft(Movetarget) + 120, InkCanvas.GetTop(Movetarget) + 100);
                                if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y))
                                {
                                    if (TargetConnectorLocation2.X < TargetConnectorLocation1.X)
                                    {
                                        // Example with moved loop anchor (120,100) and child
                                        // anchor (600,300): points (240,100), (600,100) twice, end
                                        // (600,273), with barbs (597,267) and (603,267).
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X + 120, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 20)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 27;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 27;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);

                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: one leg ends 48 left of the child's
                                            // anchor.
                                            TargetConnectorLocation1.X -= 48;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X - 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X - 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved item right of its child: the route leaves 120 left
                                        // of the moved anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X - 120, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 20)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 27;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 27;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 20: the end is 48 right of the child's
                                            // anchor and the arrow points left.
                                            TargetConnectorLocation1.X += 48;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X + 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X + 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);

                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }
                                else
                                {
                                    if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                    {
                                        // Vertical-first, moved item lower: the route leaves 100
                                        // above the moved anchor. Moved (120,600) and child
                                        // (400,100) give points (120,500), (120,100) twice, end
                                        // (352,100).
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y - 100);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 20)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 48;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 48;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 20: the end is 27 below the child's
                                            // anchor and the arrow points up.
                                            TargetConnectorLocation1.Y += 27;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y + 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y + 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved item above or level: the route leaves 100 below
                                        // the moved anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y + 100);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 20)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 48;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 48;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 20: the end is 27 above the child's
                                            // anchor and the arrow points down.
                                            TargetConnectorLocation1.Y -= 27;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y - 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }
                            }
                            else if (_Item_Connected_To.ConnectionType == ConnectorType.OnlyEnd_Loop)
                            {
                                LoopItemVerLabView tempTarget = _Item_Connected_To.Child as LoopItemVerLabView;
                                Point TargetConnectorLocation1 = new Point(InkCanvas.GetLeft(tempTarget) + 120, InkCanvas.GetTop(tempTarget) + 100);
                                Point TargetConnectorLocation2 = new Point(InkCanvas.GetLeft(Movetarget) + 120, InkCanvas.GetTop(Movetarget) + 100);
                                if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y))
                                {
                                    if (TargetConnectorLocation2.X < TargetConnectorLocation1.X)
                                    {
                                        // Example with moved (120,100) and child (720,300): points
                                        // (240,100), (720,100) twice, end (720,200).
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X + 120, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 40)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 100;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 100;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);

                                            }
                                        }
                                        else
                                        {
                                            // Rows within 40: one leg ends 120 left of the child's
                                            // anchor.
                                            TargetConnectorLocation1.X -= 120;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X - 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X - 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved item right of its child: the route leaves 120 left
                                        // of the moved anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X - 120, TargetConnectorLocation2.Y);
                                        Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.Y - TargetConnectorLocation1.Y) > 40)
                                        {
                                            if (TargetConnectorLocation1.Y > TargetConnectorLocation2.Y)
                                            {
                                                TargetConnectorLocation1.Y -= 100;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y - 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.Y += 100;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 3;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 6;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 3;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Rows within 40: the end is 120 right of the child's
                                            // anchor and the arrow points left.
                                            TargetConnectorLocation1.X += 120;
                                            Line_End = new StylusPoint(TargetConnectorLocation1.X, Line_Start.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 3;
                                            Cursor1_End.X = Line_End.X + 6;
                                            Cursor2_End.Y = Line_End.Y + 3;
                                            Cursor2_End.X = Line_End.X + 6;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);

                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }
                                else
                                {
                                    if (TargetConnectorLocation2.Y > TargetConnectorLocation1.Y)
                                    {
                                        // Vertical-first, moved lower: the route leaves 100 above
                                        // the moved anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y - 100);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 40)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 120;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 120;
                                                LineEnd = Line_End;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 40: the end is 100 below the child's
                                            // anchor and the arrow points up.
                                            TargetConnectorLocation1.Y += 100;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y + 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y + 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Moved above or level: the route leaves 100 below the
                                        // moved anchor.
                                        Line_Start = new StylusPoint(TargetConnectorLocation2.X, TargetConnectorLocation2.Y + 100);
                                        Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                        LineEnd = Line_End;
                                        LinePointColle = new StylusPointCollection();
                                        if (Math.Abs(TargetConnectorLocation2.X - TargetConnectorLocation1.X) > 40)
                                        {
                                            if (TargetConnectorLocation1.X > TargetConnectorLocation2.X)
                                            {
                                                TargetConnectorLocation1.X -= 120;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X - 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X - 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                TargetConnectorLocation1.X += 120;
                                                LineStart = new StylusPoint(TargetConnectorLocation1.X, TargetConnectorLocation1.Y);
                                                Cursor1_Start = LineStart;
                                                Cursor2_Start = LineStart;
                                                Cursor1_End.Y = TargetConnectorLocation1.Y - 3;
                                                Cursor1_End.X = TargetConnectorLocation1.X + 6;
                                                Cursor2_End.Y = TargetConnectorLocation1.Y + 3;
                                                Cursor2_End.X = TargetConnectorLocation1.X + 6;
                                                LinePointColle.Add(Line_Start);
                                                LinePointColle.Add(Line_End);
                                                LinePointColle.Add(LineEnd);
                                                LinePointColle.Add(LineStart);
                                                LinePointColle.Add(Cursor1_Start);
                                                LinePointColle.Add(Cursor1_End);
                                                LinePointColle.Add(Cursor2_Start);
                                                LinePointColle.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Columns within 40: the end is 100 above the child's
                                            // anchor and the arrow points down. Moved (120,100)
                                            // and child (130,700) give points (120,200) and
                                            // (120,600).
                                            TargetConnectorLocation1.Y -= 100;
                                            Line_End = new StylusPoint(Line_Start.X, TargetConnectorLocation1.Y);
                                            Cursor1_Start = Line_End;
                                            Cursor2_Start = Line_End;
                                            Cursor1_End.Y = Line_End.Y - 6;
                                            Cursor1_End.X = Line_End.X + 3;
                                            Cursor2_End.Y = Line_End.Y - 6;
                                            Cursor2_End.X = Line_End.X - 3;
                                            LinePointColle.Add(Line_Start);
                                            LinePointColle.Add(Line_End);
                                            LinePointColle.Add(Cursor1_Start);
                                            LinePointColle.Add(Cursor1_End);
                                            LinePointColle.Add(Cursor2_Start);
                                            LinePointColle.Add(Cursor2_End);
                                        }
                                        _Item_Connected_To.ConnectorStroke = new Stroke(LinePointColle);
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }
                            }
                        }
                    }
                }
                // Rubber-band selection. It runs whenever Is_Multi_Chosen_Start is set,
                // independently of the connector and drag work above. Choose_Rec is stretched
                // between Multi_Choose_Start_Point and the pointer, both measured relative to
                // Upward_Workspace_Gird.
                if (Is_Multi_Chosen_Start)
                {
                    // Set on every move during selection, so any pointer movement after selection
                    // starts marks a selection as made.
                    Is_Multi_Chosen = true;
                    // WPF throws when adding an element that already has a parent, so the
                    // rectangle is taken out before being added back with its new size.
                    Upward_Workspace_Gird.Children.Remove(Choose_Rec);
                    // Size is the absolute difference on each axis, so it is correct in every drag
                    // direction. Start (50,50) and pointer (20,90) give width 30 and height 40.
                    Choose_Rec.Height = Math.Abs(Multi_Choose_Start_Point.Y - e.GetPosition(Upward_Workspace_Gird).Y);
                    Choose_Rec.Width = Math.Abs(Multi_Choose_Start_Point.X - e.GetPosition(Upward_Workspace_Gird).X);
                    // A light blue fill with a blue outline at 0.2 opacity keeps the items under
                    // the rectangle visible.
                    Choose_Rec.Fill = System.Windows.Media.Brushes.LightBlue;
                    Choose_Rec.Stroke = System.Windows.Media.Brushes.Blue;
                    Choose_Rec.Opacity = 0.2;
                    Upward_Workspace_Gird.Children.Add(Choose_Rec);
                    // Four cases by drag direction place the rectangle's top-left corner. In each
                    // case Multi_Choose_Point1 becomes the top-left corner and Multi_Choose_Point2
                    // the bottom-right. The tests are strict, so when the pointer shares an X or Y
                    // with the start point no case runs, and the position and corner points from
                    // the previous move remain.
                    if ((Multi_Choose_Start_Point.X - e.GetPosition(Upward_Workspace_Gird).X < 0) && (Multi_Choose_Start_Point.Y - e.GetPosition(Upward_Workspace_Gird).Y < 0))
                    {
                        // Dragged right and down: the start point is the top-left. Start (50,50)
                        // and pointer (80,90) give Left 50, Top 50, Point1 (50,50) and Point2
                        // (80,90).
                        Canvas.SetTop(Choose_Rec, Multi_Choose_Start_Point.Y);
                        Canvas.SetLeft(Choose_Rec, Multi_Choose_Start_Point.X);
                        Multi_Choose_Point1 = new Point(Multi_Choose_Start_Point.X, Multi_Choose_Start_Point.Y);
                        Multi_Choose_Point2 = new Point(e.GetPosition(Upward_Workspace_Gird).X, e.GetPosition(Upward_Workspace_Gird).Y);
                    }
                    else if ((Multi_Choose_Start_Point.X - e.GetPosition(Upward_Workspace_Gird).X > 0) && (Multi_Choose_Start_Point.Y - e.GetPosition(Upward_Workspace_Gird).Y < 0))
                    {
                        // Dragged left and down: the pointer's X becomes the left edge. Start
                        // (50,50) and pointer (20,90) give Left 20, Top 50, Point1 (20,50) and
                        // Point2 (50,90).
                        Canvas.SetTop(Choose_Rec, Multi_Choose_Start_Point.Y);
                        Canvas.SetLeft(Choose_Rec, e.GetPosition(Upward_Workspace_Gird).X);
                        Multi_Choose_Point1 = new Point(e.GetPosition(Upward_Workspace_Gird).X, Multi_Choose_Start_Point.Y);
                        Multi_Choose_Point2 = new Point(Multi_Choose_Start_Point.X, e.GetPosition(Upward_Workspace_Gird).Y);
                    }
                    else if ((Multi_Choose_Start_Point.X - e.GetPosition(Upward_Workspace_Gird).X < 0) && (Multi_Choose_Start_Point.Y - e.GetPosition(Upward_Workspace_Gird).Y > 0))
                    {
                        // Dragged right and up: the pointer's Y becomes the top edge. Start
                        // (50,50) and pointer (80,10) give Left 50, Top 10, Point1 (50,10) and
                        // Point2 (80,50).
                        Canvas.SetTop(Choose_Rec, e.GetPosition(Upward_Workspace_Gird).Y);
                        Canvas.SetLeft(Choose_Rec, Multi_Choose_Start_Point.X);
                        Multi_Choose_Point1 = new Point(Multi_Choose_Start_Point.X, e.GetPosition(Upward_Workspace_Gird).Y);
                        Multi_Choose_Point2 = new Point(e.GetPosition(Upward_Workspace_Gird).X, Multi_Choose_Start_Point.Y);
                    }
                    else if ((Multi_Choose_Start_Point.X - e.GetPosition(Upward_Workspace_Gird).X > 0) && (Multi_Choose_Start_Point.Y - e.GetPosition(Upward_Workspace_Gird).Y > 0))
                    {
                        // Dragged left and up: the pointer is the top-left and the start point the
                        // bottom-right. Start (50,50) and pointer (20,10) give Left 20, Top 10,
                        // Point1 (20,10) and Point2 (50,50).
                        Canvas.SetTop(Choose_Rec, e.GetPosition(Upward_Workspace_Gird).Y);
                        Canvas.SetLeft(Choose_Rec, e.GetPosition(Upward_Workspace_Gird).X);
                        Multi_Choose_Point1 = new Point(e.GetPosition(Upward_Workspace_Gird).X, e.GetPosition(Upward_Workspace_Gird).Y);
                        Multi_Choose_Point2 = new Point(Multi_Choose_Start_Point.X, Multi_Choose_Start_Point.Y);
                    }
                }
            }
        }
        #endregion
    }
}
