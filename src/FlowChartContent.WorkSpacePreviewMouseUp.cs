/*
 * Ends a mouse press or drag on the ink workspace and, when an item was being dragged, redraws the
 * connector arrows attached to it at its new position. The dragged item is either a rectangle
 * (move type 1, centre 48 right and 27 below its Left/Top) or a loop view (move type 2, centre 120
 * right and 100 below). Its link from a parent (held in _Item_Connected_From) and its link to a
 * child (held in _Item_Connected_To) are rebuilt independently. Each connector is one aqua Stroke:
 * an axis-aligned path between the two items' edges, ending in a two-barb arrowhead. The new
 * strokes pass through Last_Up_Stroke and Last_Down_Stroke before being stored on the link
 * objects, and both fields are cleared at the end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;

namespace WPFPriviRel
{
    public partial class FlowChartContent
    {
        /// <summary>
        /// Runs on the tunnelling PreviewMouseLeftButtonUp, so it sees the release before the
        /// workspace's own bubbling handlers. It has two independent phases, ending a press and
        /// ending a drag, and both can run on the same release. Connectors are rebuilt only when
        /// _isDragging is set and MoveTarget is non-null; in every other case the method only
        /// resets flags.
        /// </summary>
        private void WorkSpace_PreviewMouseLeftButtonUp_Handler(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // _isDown is the press-in-progress flag. Releasing capture lets mouse input go back to
            // normal hit-testing. Setting Handled on this preview event stops the paired bubbling
            // MouseLeftButtonUp from reaching ordinary handlers, so the workspace does not act on
            // this release a second time.
            if (_isDown)
            {
                WorkSpace.ReleaseMouseCapture();
                _isDown = false;
                e.Handled = true;
            }
            // The drag flag is cleared before the MoveTarget check, so even the early return
            // leaves the drag finished. That return skips every step below, including the removal
            // and clearing of Last_Down_Stroke and Last_Up_Stroke, so any strokes they hold stay
            // on the canvas.
            if (_isDragging)
            {
                _isDragging = false;
                if (MoveTarget == null) return;
                // The strokes held in the two tracking fields on entry are taken off the canvas
                // before anything is rebuilt, so only freshly computed arrows remain visible. The
                // fields keep their references until a branch below overwrites them or the end of
                // the method sets them to null.
                if (Last_Down_Stroke != null)
                {
                    WorkSpace.Strokes.Remove(Last_Down_Stroke);
                }
                if (Last_Up_Stroke != null)
                {
                    WorkSpace.Strokes.Remove(Last_Up_Stroke);
                }

                // Scratch points shared by every branch. Line_Start and Line_End are the two ends
                // of the first straight segment. Cursor1 and Cursor2 are the two barbs of the
                // arrowhead, each running from the tip outward. StylusPoint is a struct, so
                // assigning one copies it, and setting .X or .Y on a local changes only that
                // local.
                StylusPoint Line_Start = new StylusPoint();
                StylusPoint Line_End = new StylusPoint();
                StylusPoint Cursor1_Start = new StylusPoint();
                StylusPoint Cursor1_End = new StylusPoint();
                StylusPoint Cursor2_Start = new StylusPoint();
                StylusPoint Cursor2_End = new StylusPoint();
                // ItemMoveType decides how MoveTarget is cast and which offsets give its centre
                // and edges. Type 1 is an ActionRectangle (offsets 48 and 27) and type 2 is a
                // LoopItemVerLabView (offsets 120 and 100). With any other value nothing is
                // redrawn, but the two tracking fields are still cleared at the end.
                if (ItemMoveType == 1)
                {
                    // Type 1 must be paired with an ActionRectangle MoveTarget, because the
                    // as-cast yields null for any other type and the next line reads a property of
                    // the result.
                    ActionRectangle Item_Moved = MoveTarget as ActionRectangle;
                    // Item_be_Connected selects the parent-side link. Its arrow is drawn from
                    // _Item_Connected_From.Parent to this rectangle, with the head on the
                    // rectangle, and it must be recomputed because this end has moved.
                    if (Item_Moved.Item_be_Connected)
                    {

                        // The link's current ConnectorStroke leaves the canvas before its
                        // replacement is added, so the old and new arrows are never shown
                        // together.
                        WorkSpace.Strokes.Remove(_Item_Connected_From.ConnectorStroke);
                        if (Last_Up_Stroke != null)
                        {
                            WorkSpace.Strokes.Remove(Last_Up_Stroke);
                        }

                        // Two parent kinds are handled for a rectangle's incoming link: AB, whose
                        // Parent is an ActionRectangle, and EndNormal_AB, whose Parent is a
                        // LoopItemVerLabView. For any other ConnectionType no new stroke is built,
                        // and the write-back further down stores whatever Last_Up_Stroke holds at
                        // that point.
                        if (_Item_Connected_From.ConnectionType == ConnectorType.AB)
                        {
                            // The as-cast assumes an AB link's Parent is an ActionRectangle. The
                            // InkCanvas.GetLeft and GetTop calls that follow read its attached
                            // position.
                            ActionRectangle Connector_Parent = _Item_Connected_From.Parent as ActionRectangle;
                            // p1 and p2 are box centres in canvas coordinates: the attached
                            // Left/Top plus half-width 48 and half-height 27. A parent at Left
                            // 100, Top 100 gives p1 = (148, 127), and a moved rectangle at Left
                            // 300, Top 200 gives p2 = (348, 227).
                            Point p1 = new Point(InkCanvas.GetLeft(Connector_Parent) + 48, InkCanvas.GetTop(Connector_Parent) + 27);
                            Point p2 = new Point(InkCanvas.GetLeft(Item_Moved) + 48, InkCanvas.GetTop(Item_Moved) + 27);

                            // The larger of the two centre distances decides the layout. A wider
                            // gap makes the path leave the parent's left or right side; otherwise
                            // it leaves the top or bottom. Ties go to the vertical layout: centres
                            // (148,127) and (348,327) differ by 200 on both axes, so the path
                            // starts from the parent's bottom edge.
                            if (Math.Abs(p1.X - p2.X) > Math.Abs(p1.Y - p2.Y))
                            {
                                // The parent's centre is left of the target's, so the path starts
                                // on the parent's right edge (centre X + 48). It runs horizontally
                                // at the parent's centre height toward the target's centre X.
                                if (p1.X < p2.X)
                                {
                                    // Line_End copies Line_Start's Y, so the first segment is
                                    // horizontal. With p1 = (148,127) and p2 = (348,227), the
                                    // segment runs from (196,127) to (348,127), and that end is
                                    // where the path turns if it must go up or down.
                                    Line_Start = new StylusPoint(p1.X + 48, p1.Y);
                                    Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                    // p is copied from Line_End before p2 changes and is added
                                    // right after it, so the corner appears twice in a row in the
                                    // point list.
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // A vertical offset of more than 20 gives an L-shaped path:
                                    // across to the target's centre X, then down or up into its
                                    // top or bottom edge. At 20 or less the path stays one
                                    // horizontal run into the target's left edge, at the parent's
                                    // height.
                                    if (Math.Abs(p1.Y - p2.Y) > 20)
                                    {
                                        // The target's centre is lower, so the vertical leg ends
                                        // on its top edge (centre Y − 27). Continuing the example,
                                        // p2.Y goes from 227 to 200, and the tip sp is (348,200).
                                        if (p2.Y > p1.Y)
                                        {
                                            p2.Y -= 27;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            // Point order: start, corner, corner again, then the
                                            // tip. The stroke draws them as one continuous
                                            // polyline in exactly this order.
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            // Both barbs start at the tip and end 6 above it, 3 to
                                            // either side, which makes an arrowhead pointing down
                                            // into the target's top edge. With tip (348,200) the
                                            // barb ends are (345,194) and (351,194). Because the
                                            // stroke is a single polyline, the path draws out to
                                            // the first barb, back to the tip, then out to the
                                            // second.
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y - 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // Here the target's centre is more than 20 above the
                                            // parent's, so the path ends on the target's bottom
                                            // edge (centre Y + 27). The barbs end 6 below the tip,
                                            // so the arrow points up.
                                            p2.Y += 27;

                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            // This branch sets the barb ends before appending the
                                            // points, but the appended order (start, corner,
                                            // corner, tip, barbs) is the same as in the
                                            // lower-target branch.
                                            Cursor1_End.Y = p2.Y + 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y + 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly level, within 20 vertically: the tip moves to the
                                        // target's left edge (centre X − 48). Line_End is rebuilt
                                        // at the parent's Y, so the arrow can hit the target up to
                                        // 20 units off its centre line. With p1 = (148,127) and p2
                                        // = (348,137) the run goes from (196,127) to the tip
                                        // (300,127).
                                        p2.X -= 48;
                                        Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        // The barbs end 6 left of the tip, 3 above and 3 below, so
                                        // the head points right into the target's left side. A tip
                                        // at (300,127) gives barb ends (294,124) and (294,130).
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X - 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X - 6;
                                        // With no bend there is no duplicated corner. The list
                                        // holds the start, the tip, and the two barbs, each barb
                                        // starting at the tip.
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The new stroke becomes the ConnectorStroke of the moved
                                    // rectangle's _connect_from object. Width and Height of 4 set
                                    // the pen tip size, and IsHighlighter false draws it as
                                    // ordinary opaque ink.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    // Adding the stroke to WorkSpace.Strokes makes it visible.
                                    // Last_Up_Stroke remembers it so the write-back after the
                                    // ConnectionType branches can store it on
                                    // _Item_Connected_From.
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    // The parent's _connect_to is set to the same object as the
                                    // moved item's _connect_from, so both ends of the link refer
                                    // to one connector record and one stroke.
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                                else
                                {
                                    // The parent's centre is at or right of the target's, so the
                                    // path leaves the parent's left edge (centre X − 48) and runs
                                    // left to the target's centre X. Equal X values also land
                                    // here, but only when the vertical gap is smaller, which
                                    // cannot happen with equal X and a strict comparison unless
                                    // the centres coincide.
                                    Line_Start = new StylusPoint(p1.X - 48, p1.Y);
                                    Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // The same 20-unit rule decides whether the path bends. In
                                    // this branch the corner copy p is taken inside each
                                    // sub-branch instead of before the test, which gives the same
                                    // value because Line_End is not changed in either bent case.
                                    if (Math.Abs(p1.Y - p2.Y) > 20)
                                    {
                                        if (p2.Y > p1.Y)
                                        {
                                            // Lower target: the vertical leg ends on its top edge
                                            // and the head points down. With p1 = (548,127) and p2
                                            // = (248,257): start (500,127), corner (248,127), tip
                                            // (248,230), barb ends (245,224) and (251,224).
                                            p2.Y -= 27;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y - 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // Target more than 20 above: the tip lies on its
                                            // bottom edge and the barbs sit below it, pointing up.
                                            // With p1 = (548,327) and p2 = (248,127): start
                                            // (500,327), corner (248,327), tip (248,154), barb
                                            // ends (245,160) and (251,160).
                                            p2.Y += 27;

                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y + 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y + 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly level target on the left: the tip is on its right
                                        // edge (centre X + 48), and the barbs end 6 further right,
                                        // so the arrow points left. With p1 = (548,127) and p2 =
                                        // (248,117): start (500,127), tip (296,127), barb ends
                                        // (302,124) and (302,130).
                                        p2.X += 48;
                                        Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X + 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X + 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // Every right-to-left AB path finishes here with the same pen
                                    // settings. The stroke is added to the canvas, kept in
                                    // Last_Up_Stroke, and shared with the parent's _connect_to.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                            }
                            else
                            {
                                // The vertical distance wins, or ties. The parent is lower, so the
                                // path leaves the parent's top edge (centre Y − 27) and climbs
                                // straight up to the target's centre height.
                                if (p1.Y > p2.Y)
                                {
                                    Line_Start = new StylusPoint(p1.X, p1.Y - 27);
                                    Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // Now the horizontal offset decides the bend. Above 20, the
                                    // path turns sideways into the target's left or right edge. At
                                    // 20 or less it stays vertical and ends on the target's bottom
                                    // edge.
                                    if (Math.Abs(p1.X - p2.X) > 20)
                                    {
                                        if (p2.X > p1.X)
                                        {
                                            // Target to the right: the tip is on its left edge and
                                            // the barbs end 6 to its left, so the head points
                                            // right. With p1 = (148,427) and p2 = (348,127): start
                                            // (148,400), corner (148,127), tip (300,127), barb
                                            // ends (294,124) and (294,130).
                                            p2.X -= 48;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X - 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // Target more than 20 to the left: the tip is on its
                                            // right edge (centre X + 48) and the barbs end 6 to
                                            // its right, so the head points left.
                                            p2.X += 48;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X + 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Almost straight above: the tip is the target's bottom
                                        // edge (centre Y + 27), taken at the parent's centre X,
                                        // with barbs 6 below pointing up. With p1 = (148,427) and
                                        // p2 = (158,127) the path runs from (148,400) to
                                        // (148,154).
                                        p2.Y += 27;
                                        Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y + 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The finished vertical-layout stroke is stored, drawn, and
                                    // shared in the same way as the horizontal ones, so every AB
                                    // outcome leaves the parent and the moved item holding one
                                    // link object.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                                else
                                {
                                    // The parent is above the target or level with it, so the path
                                    // leaves the parent's bottom edge (centre Y + 27) and descends
                                    // to the target's centre height.
                                    Line_Start = new StylusPoint(p1.X, p1.Y + 27);
                                    Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // A sideways offset above 20 turns the path into a side of the
                                    // target. Otherwise the path ends on the target's top edge.
                                    if (Math.Abs(p1.X - p2.X) > 20)
                                    {
                                        if (p2.X > p1.X)
                                        {
                                            // Target right and lower: after the drop, the tip
                                            // lands on its left edge with a right-pointing head.
                                            // With p1 = (148,127) and p2 = (348,427): start
                                            // (148,154), corner (148,427), tip (300,427).
                                            p2.X -= 48;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X - 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // Target to the left: the tip is on its right edge
                                            // (centre X + 48), with barbs 6 to the right so the
                                            // head points left.
                                            p2.X += 48;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X + 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Almost straight below: the tip is on the target's top
                                        // edge (centre Y − 27) at the parent's X, with barbs 6
                                        // above, so the arrow points down into it.
                                        p2.Y -= 27;
                                        Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y - 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                            }
                        }
                        else if (_Item_Connected_From.ConnectionType == ConnectorType.EndNormal_AB)
                        {
                            // EndNormal_AB: the Parent is a loop view, so p1 uses the loop offsets
                            // 120 and 100, while p2 keeps the rectangle's 48 and 27. A loop at
                            // Left 0, Top 0 gives p1 = (120,100).
                            LoopItemVerLabView Connector_Parent = _Item_Connected_From.Parent as LoopItemVerLabView;
                            Point p1 = new Point(InkCanvas.GetLeft(Connector_Parent) + 120, InkCanvas.GetTop(Connector_Parent) + 100);
                            Point p2 = new Point(InkCanvas.GetLeft(Item_Moved) + 48, InkCanvas.GetTop(Item_Moved) + 27);

                            // The axis is chosen from centre-to-centre distances, as for AB links,
                            // and a tie again selects the vertical layout.
                            if (Math.Abs(p1.X - p2.X) > Math.Abs(p1.Y - p2.Y))
                            {
                                if (p1.X < p2.X)
                                {
                                    // The loop is to the left, so the path leaves its right edge
                                    // (centre X + 120).
                                    Line_Start = new StylusPoint(p1.X + 120, p1.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                    StylusPoint p = Line_End;
                                    // The bend threshold here is 40. With p1 = (120,100) and p2 =
                                    // (448,327): start (240,100), corner (448,100). Since 227 > 40
                                    // and the target is lower, the tip is its top edge, (448,300).
                                    if (Math.Abs(p1.Y - p2.Y) > 40)
                                    {
                                        if (p2.Y > p1.Y)
                                        {
                                            // The lower target gets a downward head at its top
                                            // edge; barb ends for the tip (448,300) are (445,294)
                                            // and (451,294).
                                            p2.Y -= 27;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y - 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // Target more than 40 above the loop's centre: the tip
                                            // is on its bottom edge (centre Y + 27) and the head
                                            // points up.
                                            p2.Y += 27;

                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_End.Y = p2.Y + 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y + 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically, the path is one horizontal run at
                                        // the loop's centre height into the target's left edge.
                                        // With p1 = (120,100) and p2 = (448,130): tip (400,100),
                                        // barb ends (394,97) and (394,103).
                                        p2.X -= 48;
                                        Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X - 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X - 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // As in the AB branches, the result becomes the moved
                                    // rectangle's incoming ConnectorStroke, drawn 4 units wide in
                                    // aqua.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    // The loop parent's _connect_to now refers to the moved
                                    // rectangle's _connect_from object, so the loop and the
                                    // rectangle share it.
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                                else
                                {
                                    // The loop is at or right of the target, so the path leaves
                                    // the loop's left edge (centre X − 120).
                                    Line_Start = new StylusPoint(p1.X - 120, p1.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                    if (Math.Abs(p1.Y - p2.Y) > 40)
                                    {
                                        if (p2.Y > p1.Y)
                                        {
                                            // Target lower by more than 40: the tip is on its top
                                            // edge. With p1 = (620,100) and p2 = (148,327): start
                                            // (500,100), corner (148,100), tip (148,300), barb
                                            // ends (145,294) and (151,294).
                                            p2.Y -= 27;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y - 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // Target more than 40 higher: the tip is its bottom
                                            // edge (centre Y + 27) and the barbs end 6 below it.
                                            p2.Y += 27;

                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y + 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y + 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is on the target's right
                                        // edge (centre X + 48) and the head points left, back
                                        // toward the loop.
                                        p2.X += 48;
                                        Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X + 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X + 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The stroke built in the leftward EndNormal_AB layout is
                                    // stored on _connect_from and remembered in Last_Up_Stroke for
                                    // the write-back.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                            }
                            else
                            {
                                // The vertical gap dominates and the loop is lower, so the path
                                // leaves the loop's top edge (centre Y − 100). With p1 = (120,500)
                                // and p2 = (248,27) the vertical leg runs from (120,400) up to
                                // (120,27).
                                if (p1.Y > p2.Y)
                                {
                                    Line_Start = new StylusPoint(p1.X, p1.Y - 100);
                                    Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // A sideways offset above 40 bends into the target's left or
                                    // right edge. Otherwise the run stays vertical into the
                                    // target's bottom edge.
                                    if (Math.Abs(p1.X - p2.X) > 40)
                                    {
                                        if (p2.X > p1.X)
                                        {
                                            // Target to the right: the tip is on its left edge.
                                            // Continuing the example, p2.X becomes 200, so the tip
                                            // is (200,27) with barb ends (194,24) and (194,30).
                                            p2.X -= 48;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X - 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // Target to the left by more than 40: the tip is on
                                            // its right edge (centre X + 48), and the barbs sit 6
                                            // beyond it.
                                            p2.X += 48;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X + 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly above the loop: the tip is the target's bottom
                                        // edge (centre Y + 27) at the loop's centre X, and the
                                        // head points up.
                                        p2.Y += 27;
                                        Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y + 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                                else
                                {
                                    // The loop is above or level, so the path leaves its bottom
                                    // edge (centre Y + 100) and descends to the target's centre
                                    // height.
                                    Line_Start = new StylusPoint(p1.X, p1.Y + 100);
                                    Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // In this branch the sideways bend triggers above 20 units of
                                    // horizontal offset. With p1 = (120,100) and p2 = (348,527):
                                    // start (120,200), corner (120,527), and since 228 > 20 with
                                    // the target to the right, the tip is (300,527).
                                    if (Math.Abs(p1.X - p2.X) > 20)
                                    {
                                        if (p2.X > p1.X)
                                        {
                                            p2.X -= 48;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X - 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // Target to the left: the tip is on its right edge,
                                            // with a left-pointing head.
                                            p2.X += 48;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X + 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly below the loop: the tip is on the target's top
                                        // edge (centre Y − 27), directly under the loop's centre
                                        // X, with the head pointing down.
                                        p2.Y -= 27;
                                        Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y - 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The last EndNormal_AB layout ends like the others: the
                                    // stroke is drawn, kept in Last_Up_Stroke, and shared through
                                    // the loop's _connect_to.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                            }
                        }

                        // Write-back for the parent-side link. The stroke now held in
                        // Last_Up_Stroke becomes the ConnectorStroke of _Item_Connected_From, and
                        // that object becomes the moved item's _connect_from. When a branch above
                        // ran, this is the stroke it just added, so the link record, the moved
                        // item and the parent all reference the same connector.
                        _Item_Connected_From.ConnectorStroke = Last_Up_Stroke;
                        Item_Moved._connect_from = _Item_Connected_From;
                    }
                    // Checked independently of the parent-side link, so one release can redraw
                    // both. Item_Connected selects the child-side link in _Item_Connected_To,
                    // whose arrow runs from this rectangle to the link's Child.
                    if (Item_Moved.Item_Connected)
                    {
                        // The scratch points are reset to default StylusPoints before the
                        // child-side path is built, so it starts from fresh values rather than
                        // from whatever the parent-side branch left behind.
                        Line_Start = new StylusPoint();
                        Line_End = new StylusPoint();
                        Cursor1_Start = new StylusPoint();
                        Cursor1_End = new StylusPoint();
                        Cursor2_Start = new StylusPoint();
                        Cursor2_End = new StylusPoint();

                        // The child-side link's current stroke, and any stroke in
                        // Last_Down_Stroke, are taken off the canvas before the replacement is
                        // added.
                        WorkSpace.Strokes.Remove(_Item_Connected_To.ConnectorStroke);
                        if (Last_Down_Stroke != null)
                        {
                            WorkSpace.Strokes.Remove(Last_Down_Stroke);
                        }
                        // For a rectangle's outgoing link, AB (the Child is an ActionRectangle)
                        // and OnlyEnd_Normal (the Child is a LoopItemVerLabView) are handled. Any
                        // other type adds no stroke.
                        if (_Item_Connected_To.ConnectionType == ConnectorType.AB)
                        {
                            // The roles are swapped compared with the parent side. p1 is now the
                            // child's centre, where the arrow ends, and p2 is the moved item's
                            // centre, where the path starts. The comparisons below are written as
                            // p2 minus p1 to match.
                            ActionRectangle Connector_Child = _Item_Connected_To.Child as ActionRectangle;
                            Point p1 = new Point(InkCanvas.GetLeft(Connector_Child) + 48, InkCanvas.GetTop(Connector_Child) + 27);
                            Point p2 = new Point(InkCanvas.GetLeft(Item_Moved) + 48, InkCanvas.GetTop(Item_Moved) + 27);

                            if (Math.Abs(p2.X - p1.X) > Math.Abs(p2.Y - p1.Y))
                            {
                                // The moved item is left of the child, so the path starts at its
                                // right edge (centre X + 48). With p2 = (148,127) and p1 =
                                // (348,227): start (196,127), corner (348,127).
                                if (p2.X < p1.X)
                                {
                                    Line_Start = new StylusPoint(p2.X + 48, p2.Y);
                                    Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // If the child sits more than 20 above or below, the path
                                    // bends into its top or bottom edge. Within 20, it runs
                                    // straight into its left edge.
                                    if (Math.Abs(p2.Y - p1.Y) > 20)
                                    {
                                        if (p1.Y > p2.Y)
                                        {
                                            // The child is lower: its centre Y drops by 27 to its
                                            // top edge. Continuing the example, the tip is
                                            // (348,200), with barb ends (345,194) and (351,194)
                                            // pointing down.
                                            p1.Y -= 27;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y - 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is more than 20 higher: the tip is its
                                            // bottom edge (centre Y + 27), with barbs 6 below so
                                            // the head points up.
                                            p1.Y += 27;

                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_End.Y = p1.Y + 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y + 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Level within 20: the tip is the child's left edge
                                        // (centre X − 48), on the moved item's centre line, and
                                        // the head points right.
                                        p1.X -= 48;
                                        Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X - 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X - 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The fresh stroke replaces the ConnectorStroke on the moved
                                    // item's _connect_to object. It is remembered in
                                    // Last_Down_Stroke so the write-back after the branches can
                                    // store it on _Item_Connected_To.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    // The child's _connect_from is set to the moved item's
                                    // _connect_to object, so both ends share the outgoing link
                                    // record.
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                                else
                                {
                                    // The moved item is at or right of the child, so the path
                                    // starts at its left edge (centre X − 48) and heads left.
                                    Line_Start = new StylusPoint(p2.X - 48, p2.Y);
                                    Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.Y - p1.Y) > 20)
                                    {
                                        if (p1.Y > p2.Y)
                                        {
                                            // The child is lower by more than 20. With p2 =
                                            // (548,127) and p1 = (248,257): start (500,127),
                                            // corner (248,127), tip (248,230), barb ends (245,224)
                                            // and (251,224).
                                            p1.Y -= 27;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y - 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is more than 20 above: the tip is its
                                            // bottom edge (centre Y + 27) and the head points up.
                                            p1.Y += 27;

                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y + 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y + 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly level: the tip is the child's right edge (centre
                                        // X + 48), and the barbs end 6 further right so the arrow
                                        // points left.
                                        p1.X += 48;
                                        Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X + 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X + 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The leftward AB outgoing stroke is finished with the same
                                    // pen settings, added, and kept in Last_Down_Stroke.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                            }
                            else
                            {
                                // The vertical gap dominates and the moved item is below the
                                // child. The path starts at the moved item's top edge (centre Y −
                                // 27) and climbs to the child's centre height.
                                if (p2.Y > p1.Y)
                                {
                                    Line_Start = new StylusPoint(p2.X, p2.Y - 27);
                                    Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // A horizontal offset above 20 sends the path sideways into
                                    // the child. Otherwise it rises straight into the child's
                                    // bottom edge.
                                    if (Math.Abs(p2.X - p1.X) > 20)
                                    {
                                        if (p1.X > p2.X)
                                        {
                                            // The child is to the right: the tip is its left edge,
                                            // with a right-pointing head. With p2 = (148,427) and
                                            // p1 = (348,127): start (148,400), corner (148,127),
                                            // tip (300,127).
                                            p1.X -= 48;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X - 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is to the left by more than 20: the tip is
                                            // its right edge (centre X + 48) and the head points
                                            // left.
                                            p1.X += 48;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X + 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight above: the tip is the child's bottom
                                        // edge (centre Y + 27), taken at the moved item's X, with
                                        // barbs below so it points up.
                                        p1.Y += 27;
                                        Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y + 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                                else
                                {
                                    // The moved item is above or level, so the path starts at its
                                    // bottom edge (centre Y + 27).
                                    Line_Start = new StylusPoint(p2.X, p2.Y + 27);
                                    Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.X - p1.X) > 20)
                                    {
                                        if (p1.X > p2.X)
                                        {
                                            // The child is to the right: the tip is its left edge.
                                            // With p2 = (148,127) and p1 = (348,427): start
                                            // (148,154), corner (148,427), tip (300,427).
                                            p1.X -= 48;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X - 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is to the left: the tip is its right edge,
                                            // with a left-pointing head.
                                            p1.X += 48;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X + 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight below: the tip is the child's top edge
                                        // (centre Y − 27) with a downward head.
                                        p1.Y -= 27;
                                        Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y - 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The downward AB outgoing stroke is stored, drawn, and shared
                                    // with the child through _connect_from.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                            }
                        }
                        else if (_Item_Connected_To.ConnectionType == ConnectorType.OnlyEnd_Normal)
                        {
                            // OnlyEnd_Normal: the Child is a loop view, so p1 and every tip use
                            // the loop offsets 120 and 100, and the bend threshold is 40.
                            LoopItemVerLabView Connector_Child = _Item_Connected_To.Child as LoopItemVerLabView;
                            Point p1 = new Point(InkCanvas.GetLeft(Connector_Child) + 120, InkCanvas.GetTop(Connector_Child) + 100);
                            Point p2 = new Point(InkCanvas.GetLeft(Item_Moved) + 48, InkCanvas.GetTop(Item_Moved) + 27);

                            if (Math.Abs(p2.X - p1.X) > Math.Abs(p2.Y - p1.Y))
                            {
                                if (p2.X < p1.X)
                                {
                                    // The moved rectangle is left of the loop, so the path starts
                                    // at its right edge. With p2 = (148,127) and p1 = (520,300):
                                    // start (196,127), corner (520,127).
                                    Line_Start = new StylusPoint(p2.X + 48, p2.Y);
                                    Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.Y - p1.Y) > 40)
                                    {
                                        if (p1.Y > p2.Y)
                                        {
                                            // The loop is lower by more than 40: the tip is its
                                            // top edge (centre Y − 100). Continuing the example,
                                            // the tip is (520,200), with barb ends (517,194) and
                                            // (523,194).
                                            p1.Y -= 100;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y - 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is more than 40 higher: the tip is its
                                            // bottom edge (centre Y + 100) and the head points up.
                                            p1.Y += 100;

                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_End.Y = p1.Y + 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y + 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is the loop's left edge
                                        // (centre X − 120), level with the rectangle's centre.
                                        // With p2 = (148,127) and p1 = (520,150): tip (400,127).
                                        p1.X -= 120;
                                        Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X - 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X - 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The rightward stroke into the loop becomes the rectangle's
                                    // outgoing ConnectorStroke and is kept in Last_Down_Stroke.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                                else
                                {
                                    // The moved rectangle is at or right of the loop, so the path
                                    // starts at its left edge (centre X − 48).
                                    Line_Start = new StylusPoint(p2.X - 48, p2.Y);
                                    Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.Y - p1.Y) > 40)
                                    {
                                        if (p1.Y > p2.Y)
                                        {
                                            // The loop is lower. With p2 = (748,127) and p1 =
                                            // (120,300): start (700,127), corner (120,127), tip on
                                            // the loop's top edge at (120,200).
                                            p1.Y -= 100;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y - 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is higher by more than 40: the tip is its
                                            // bottom edge (centre Y + 100).
                                            p1.Y += 100;

                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y + 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y + 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is the loop's right edge
                                        // (centre X + 120) and the head points left.
                                        p1.X += 120;
                                        Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X + 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X + 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The leftward stroke into the loop is finished and shared
                                    // with the loop's _connect_from.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                            }
                            else
                            {
                                // The vertical gap dominates and the moved rectangle is lower, so
                                // the path starts at its top edge and rises to the loop's centre
                                // height. With p2 = (148,527) and p1 = (420,100): start (148,500),
                                // corner (148,100).
                                if (p2.Y > p1.Y)
                                {
                                    Line_Start = new StylusPoint(p2.X, p2.Y - 27);
                                    Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.X - p1.X) > 40)
                                    {
                                        if (p1.X > p2.X)
                                        {
                                            // The loop is to the right by more than 40: the tip is
                                            // its left edge (centre X − 120). Continuing the
                                            // example, the tip is (300,100), with barb ends
                                            // (294,97) and (294,103).
                                            p1.X -= 120;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X - 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is to the left: the tip is its right edge
                                            // (centre X + 120), with a left-pointing head.
                                            p1.X += 120;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X + 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight above: the tip is the loop's bottom edge
                                        // (centre Y + 100). With p2 = (148,527) and p1 = (120,100)
                                        // the path rises from (148,500) to (148,200).
                                        p1.Y += 100;
                                        Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y + 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The upward stroke into the loop is stored on _connect_to and
                                    // in Last_Down_Stroke.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                                else
                                {
                                    // The moved rectangle is above or level, so the path starts at
                                    // its bottom edge (centre Y + 27).
                                    Line_Start = new StylusPoint(p2.X, p2.Y + 27);
                                    Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.X - p1.X) > 40)
                                    {
                                        if (p1.X > p2.X)
                                        {
                                            // The loop is to the right. With p2 = (148,127) and p1
                                            // = (420,600): start (148,154), corner (148,600), tip
                                            // (300,600).
                                            p1.X -= 120;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X - 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is to the left: the tip is its right edge
                                            // (centre X + 120).
                                            p1.X += 120;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X + 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight below: the tip is the loop's top edge
                                        // (centre Y − 100) with a downward head.
                                        p1.Y -= 100;
                                        Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y - 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The downward stroke into the loop completes the
                                    // OnlyEnd_Normal case and is shared with the loop's
                                    // _connect_from.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                            }
                        }
                        // Write-back for the child-side link. The stroke in Last_Down_Stroke
                        // becomes _Item_Connected_To's ConnectorStroke, and that object becomes
                        // the moved rectangle's _connect_to, mirroring the parent-side write-back
                        // above.
                        _Item_Connected_To.ConnectorStroke = Last_Down_Stroke;
                        Item_Moved._connect_to = _Item_Connected_To;
                    }
                }
                else if (ItemMoveType == 2)
                {
                    // Type 2: the moved item is a loop view. Its centre uses offsets 120 and 100,
                    // and its parent-side flag is read through Item_Be_Connected.
                    LoopItemVerLabView Item_Moved = MoveTarget as LoopItemVerLabView;
                    // The parent-side link is redrawn with the moved loop as the arrow's target.
                    // The old ConnectorStroke and any Last_Up_Stroke are removed first.
                    if (Item_Moved.Item_Be_Connected)
                    {
                        WorkSpace.Strokes.Remove(_Item_Connected_From.ConnectorStroke);
                        if (Last_Up_Stroke != null)
                        {
                            WorkSpace.Strokes.Remove(Last_Up_Stroke);
                        }

                        // OnlyEnd_Normal here means the Parent is an ActionRectangle (offsets 48
                        // and 27) and the tip lands on the moved loop's edges (offsets 120 and
                        // 100). The bend threshold is 40.
                        if (_Item_Connected_From.ConnectionType == ConnectorType.OnlyEnd_Normal)
                        {
                            ActionRectangle Connector_Parent = _Item_Connected_From.Parent as ActionRectangle;
                            Point p1 = new Point(InkCanvas.GetLeft(Connector_Parent) + 48, InkCanvas.GetTop(Connector_Parent) + 27);
                            // A parent at Left 100, Top 100 and a loop at Left 400, Top 300 give
                            // p1 = (148,127) and p2 = (520,400). The horizontal gap of 372 beats
                            // the vertical gap of 273.
                            Point p2 = new Point(InkCanvas.GetLeft(Item_Moved) + 120, InkCanvas.GetTop(Item_Moved) + 100);

                            if (Math.Abs(p1.X - p2.X) > Math.Abs(p1.Y - p2.Y))
                            {
                                if (p1.X < p2.X)
                                {
                                    // The parent is left of the loop, so the path starts on its
                                    // right edge. Continuing the example: start (196,127), corner
                                    // (520,127).
                                    Line_Start = new StylusPoint(p1.X + 48, p1.Y);
                                    Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p1.Y - p2.Y) > 40)
                                    {
                                        if (p2.Y > p1.Y)
                                        {
                                            // The loop is lower by more than 40, so its centre Y
                                            // drops by 100 to its top edge, giving the tip
                                            // (520,300) and barb ends (517,294) and (523,294).
                                            p2.Y -= 100;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y - 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is more than 40 higher: the tip is its
                                            // bottom edge (centre Y + 100) and the head points up.
                                            p2.Y += 100;

                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_End.Y = p2.Y + 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y + 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is the loop's left edge
                                        // (centre X − 120) at the parent's height, pointing right.
                                        p2.X -= 120;
                                        Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X - 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X - 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The pen settings match the rectangle case. Height is set
                                    // before Width here, which makes no difference because both
                                    // are 4.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                                else
                                {
                                    // The parent is at or right of the loop, so the path starts on
                                    // the parent's left edge. With p1 = (748,127) and p2 =
                                    // (120,400): start (700,127), corner (120,127).
                                    Line_Start = new StylusPoint(p1.X - 48, p1.Y);
                                    Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p1.Y - p2.Y) > 40)
                                    {
                                        if (p2.Y > p1.Y)
                                        {
                                            // The loop is lower: the tip is its top edge.
                                            // Continuing the example, the tip is (120,300).
                                            p2.Y -= 100;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y - 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is higher by more than 40: the tip is its
                                            // bottom edge and the barbs sit below it.
                                            p2.Y += 100;

                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y + 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y + 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is the loop's right edge
                                        // (centre X + 120) and the head points left.
                                        p2.X += 120;
                                        Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X + 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X + 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The leftward stroke is stored on the loop's _connect_from
                                    // and remembered in Last_Up_Stroke.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                            }
                            else
                            {
                                // Vertical layout with the parent lower: the path leaves the
                                // parent's top edge (centre Y − 27). With p1 = (148,627) and p2 =
                                // (420,100): start (148,600), corner (148,100).
                                if (p1.Y > p2.Y)
                                {
                                    Line_Start = new StylusPoint(p1.X, p1.Y - 27);
                                    Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // A sideways offset above 40 bends into the loop's left or
                                    // right edge. Otherwise the path rises into its bottom edge.
                                    if (Math.Abs(p1.X - p2.X) > 40)
                                    {
                                        if (p2.X > p1.X)
                                        {
                                            // The loop is to the right: the tip is its left edge.
                                            // Continuing the example, p2.X becomes 300, so the tip
                                            // is (300,100).
                                            p2.X -= 120;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X - 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is to the left: the tip is its right edge
                                            // (centre X + 120), with a left-pointing head.
                                            p2.X += 120;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X + 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight above the parent: the tip is the loop's
                                        // bottom edge (centre Y + 100) at the parent's X.
                                        p2.Y += 100;
                                        Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y + 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The upward stroke into the loop is drawn and shared through
                                    // the parent's _connect_to.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                                else
                                {
                                    // The parent is above or level: the path leaves its bottom
                                    // edge (centre Y + 27) and descends to the loop's centre
                                    // height.
                                    Line_Start = new StylusPoint(p1.X, p1.Y + 27);
                                    Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p1.X - p2.X) > 40)
                                    {
                                        if (p2.X > p1.X)
                                        {
                                            // The loop is to the right. With p1 = (148,127) and p2
                                            // = (420,600): start (148,154), corner (148,600), tip
                                            // (300,600).
                                            p2.X -= 120;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X - 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is to the left: the tip is its right edge.
                                            p2.X += 120;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X + 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight below: the tip is the loop's top edge
                                        // (centre Y − 100) with a downward head.
                                        p2.Y -= 100;
                                        Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y - 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The downward stroke into the loop completes the
                                    // rectangle-parent case for a moved loop.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                            }
                        }
                        // OnlyEnd_Loop: both ends are loop views, so both centres and every edge
                        // use the offsets 120 and 100, and bends need more than 40 units of
                        // offset.
                        if (_Item_Connected_From.ConnectionType == ConnectorType.OnlyEnd_Loop)
                        {
                            LoopItemVerLabView Connector_Parent = _Item_Connected_From.Parent as LoopItemVerLabView;
                            Point p1 = new Point(InkCanvas.GetLeft(Connector_Parent) + 120, InkCanvas.GetTop(Connector_Parent) + 100);
                            // A parent loop at Left 0, Top 0 and a moved loop at Left 500, Top 150
                            // give p1 = (120,100) and p2 = (620,250). The horizontal gap of 500
                            // beats the vertical gap of 150.
                            Point p2 = new Point(InkCanvas.GetLeft(Item_Moved) + 120, InkCanvas.GetTop(Item_Moved) + 100);

                            if (Math.Abs(p1.X - p2.X) > Math.Abs(p1.Y - p2.Y))
                            {
                                if (p1.X < p2.X)
                                {
                                    // The parent loop is to the left, so the path leaves its right
                                    // edge. Continuing the example: start (240,100), corner
                                    // (620,100).
                                    Line_Start = new StylusPoint(p1.X + 120, p1.Y);
                                    Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p1.Y - p2.Y) > 40)
                                    {
                                        if (p2.Y > p1.Y)
                                        {
                                            // The moved loop is lower by more than 40, so the tip
                                            // is its top edge. Continuing the example, the tip is
                                            // (620,150), with barb ends (617,144) and (623,144).
                                            p2.Y -= 100;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y - 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The moved loop is more than 40 higher: the tip is
                                            // its bottom edge (centre Y + 100).
                                            p2.Y += 100;

                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_End.Y = p2.Y + 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y + 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is the moved loop's left
                                        // edge (centre X − 120) at the parent's height.
                                        p2.X -= 120;
                                        Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X - 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X - 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The loop-to-loop stroke becomes the moved loop's incoming
                                    // ConnectorStroke and is shared with the parent loop's
                                    // _connect_to.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                                else
                                {
                                    // The parent loop is at or right of the moved loop, so the
                                    // path leaves its left edge. With p1 = (720,100) and p2 =
                                    // (120,300): start (600,100), corner (120,100).
                                    Line_Start = new StylusPoint(p1.X - 120, p1.Y);
                                    Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p1.Y - p2.Y) > 40)
                                    {
                                        if (p2.Y > p1.Y)
                                        {
                                            // The moved loop is lower: the tip is its top edge,
                                            // (120,200) in the example.
                                            p2.Y -= 100;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y - 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The moved loop is higher by more than 40: the tip is
                                            // its bottom edge.
                                            p2.Y += 100;

                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y + 6;
                                            Cursor1_End.X = p2.X - 3;
                                            Cursor2_End.Y = p2.Y + 6;
                                            Cursor2_End.X = p2.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is the moved loop's right
                                        // edge (centre X + 120) and the head points left.
                                        p2.X += 120;
                                        Line_End = new StylusPoint(p2.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X + 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X + 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The leftward loop-to-loop stroke is stored and remembered in
                                    // Last_Up_Stroke.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                            }
                            else
                            {
                                // Vertical layout with the parent loop lower: the path leaves its
                                // top edge (centre Y − 100). With p1 = (120,700) and p2 =
                                // (420,100): start (120,600), corner (120,100).
                                if (p1.Y > p2.Y)
                                {
                                    Line_Start = new StylusPoint(p1.X, p1.Y - 100);
                                    Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // A sideways offset above 40 bends into the moved loop's side.
                                    // Otherwise the path rises into its bottom edge.
                                    if (Math.Abs(p1.X - p2.X) > 40)
                                    {
                                        if (p2.X > p1.X)
                                        {
                                            // The moved loop is to the right: the tip is its left
                                            // edge, (300,100) in the example, with barb ends
                                            // (294,97) and (294,103).
                                            p2.X -= 120;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X - 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The moved loop is to the left: the tip is its right
                                            // edge, with a left-pointing head.
                                            p2.X += 120;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X + 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight above: the tip is the moved loop's
                                        // bottom edge (centre Y + 100) at the parent's X.
                                        p2.Y += 100;
                                        Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y + 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The upward loop-to-loop stroke is stored on the moved loop's
                                    // _connect_from.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                                else
                                {
                                    // The parent loop is above or level: the path leaves its
                                    // bottom edge (centre Y + 100). With p1 = (120,100) and p2 =
                                    // (420,700): start (120,200), corner (120,700).
                                    Line_Start = new StylusPoint(p1.X, p1.Y + 100);
                                    Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p1.X - p2.X) > 40)
                                    {
                                        if (p2.X > p1.X)
                                        {
                                            // The moved loop is to the right: the tip is its left
                                            // edge, (300,700) in the example.
                                            p2.X -= 120;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X - 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The moved loop is to the left: the tip is its right
                                            // edge (centre X + 120).
                                            p2.X += 120;
                                            StylusPoint sp = new StylusPoint(p2.X, p2.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p2.Y - 3;
                                            Cursor1_End.X = p2.X + 6;
                                            Cursor2_End.Y = p2.Y + 3;
                                            Cursor2_End.X = p2.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight below: the tip is the moved loop's top
                                        // edge (centre Y − 100) with a downward head.
                                        p2.Y -= 100;
                                        Line_End = new StylusPoint(Line_Start.X, p2.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y - 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The downward loop-to-loop stroke completes the last
                                    // parent-side layout for a moved loop.
                                    Item_Moved._connect_from.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_from.ConnectorStroke);
                                    Last_Up_Stroke = Item_Moved._connect_from.ConnectorStroke;
                                    Connector_Parent._connect_to = Item_Moved._connect_from;
                                }
                            }
                        }

                        // The parent-side write-back for a moved loop: Last_Up_Stroke goes onto
                        // _Item_Connected_From, which becomes the loop's _connect_from.
                        _Item_Connected_From.ConnectorStroke = Last_Up_Stroke;
                        Item_Moved._connect_from = _Item_Connected_From;
                    }
                    // The child-side link of the moved loop is rebuilt independently of its
                    // parent-side link, with the loop as the path's start.
                    if (Item_Moved.Item_Connected)
                    {
                        // The scratch points are reset to defaults before the child-side path is
                        // built.
                        Line_Start = new StylusPoint();
                        Line_End = new StylusPoint();
                        Cursor1_Start = new StylusPoint();
                        Cursor1_End = new StylusPoint();
                        Cursor2_Start = new StylusPoint();
                        Cursor2_End = new StylusPoint();

                        // The old child-side stroke and any stroke still in Last_Down_Stroke are
                        // removed before a new one is added.
                        WorkSpace.Strokes.Remove(_Item_Connected_To.ConnectorStroke);
                        if (Last_Down_Stroke != null)
                        {
                            WorkSpace.Strokes.Remove(Last_Down_Stroke);
                        }
                        // EndNormal_AB from a moved loop: the Child is an ActionRectangle, so the
                        // tip uses offsets 48 and 27. The bends in this case trigger above 20
                        // units.
                        if (_Item_Connected_To.ConnectionType == ConnectorType.EndNormal_AB)
                        {
                            ActionRectangle Connector_Child = _Item_Connected_To.Child as ActionRectangle;
                            Point p1 = new Point(InkCanvas.GetLeft(Connector_Child) + 48, InkCanvas.GetTop(Connector_Child) + 27);
                            // A child rectangle at Left 600, Top 300 and a moved loop at Left 0,
                            // Top 0 give p1 = (648,327) and p2 = (120,100). The horizontal gap of
                            // 528 beats the vertical gap of 227.
                            Point p2 = new Point(InkCanvas.GetLeft(Item_Moved) + 120, InkCanvas.GetTop(Item_Moved) + 100);

                            if (Math.Abs(p2.X - p1.X) > Math.Abs(p2.Y - p1.Y))
                            {
                                if (p2.X < p1.X)
                                {
                                    // The loop is left of the child, so the path starts at the
                                    // loop's right edge. Continuing the example: start (240,100),
                                    // corner (648,100).
                                    Line_Start = new StylusPoint(p2.X + 120, p2.Y);
                                    Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.Y - p1.Y) > 20)
                                    {
                                        if (p1.Y > p2.Y)
                                        {
                                            // The child is lower by more than 20: the tip is its
                                            // top edge, (648,300) in the example, with barb ends
                                            // (645,294) and (651,294).
                                            p1.Y -= 27;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y - 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is more than 20 higher: the tip is its
                                            // bottom edge (centre Y + 27).
                                            p1.Y += 27;

                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_End.Y = p1.Y + 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y + 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 20 vertically: the tip is the child's left edge
                                        // (centre X − 48), level with the loop's centre.
                                        p1.X -= 48;
                                        Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X - 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X - 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The stroke from the loop to the rectangle becomes the loop's
                                    // outgoing ConnectorStroke and is kept in Last_Down_Stroke.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                                else
                                {
                                    // The loop is at or right of the child, so the path starts at
                                    // its left edge. With p2 = (720,100) and p1 = (148,327): start
                                    // (600,100), corner (148,100).
                                    Line_Start = new StylusPoint(p2.X - 120, p2.Y);
                                    Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.Y - p1.Y) > 20)
                                    {
                                        if (p1.Y > p2.Y)
                                        {
                                            // The child is lower: the tip is its top edge,
                                            // (148,300) in the example.
                                            p1.Y -= 27;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y - 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is more than 20 higher: the tip is its
                                            // bottom edge and the head points up.
                                            p1.Y += 27;

                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y + 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y + 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 20 vertically: the tip is the child's right edge
                                        // (centre X + 48) and the head points left.
                                        p1.X += 48;
                                        Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X + 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X + 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The leftward stroke is shared with the child rectangle's
                                    // _connect_from.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                            }
                            else
                            {
                                // Vertical layout with the loop lower: the path starts at the
                                // loop's top edge (centre Y − 100). With p2 = (120,700) and p1 =
                                // (348,127): start (120,600), corner (120,127).
                                if (p2.Y > p1.Y)
                                {
                                    Line_Start = new StylusPoint(p2.X, p2.Y - 100);
                                    Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // A sideways offset above 20 sends the path into the child's
                                    // side. Otherwise it rises into the child's bottom edge.
                                    if (Math.Abs(p2.X - p1.X) > 20)
                                    {
                                        if (p1.X > p2.X)
                                        {
                                            // The child is to the right: the tip is its left edge,
                                            // (300,127) in the example.
                                            p1.X -= 48;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X - 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is to the left: the tip is its right edge
                                            // (centre X + 48).
                                            p1.X += 48;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X + 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight above: the tip is the child's bottom
                                        // edge (centre Y + 27) at the loop's X.
                                        p1.Y += 27;
                                        Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y + 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The upward stroke into the child rectangle is stored on the
                                    // loop's _connect_to.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                                else
                                {
                                    // The loop is above or level: the path starts at its bottom
                                    // edge (centre Y + 100). With p2 = (120,100) and p1 =
                                    // (348,627): start (120,200), corner (120,627).
                                    Line_Start = new StylusPoint(p2.X, p2.Y + 100);
                                    Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.X - p1.X) > 20)
                                    {
                                        if (p1.X > p2.X)
                                        {
                                            // The child is to the right: the tip is its left edge,
                                            // (300,627) in the example.
                                            p1.X -= 48;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X - 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is to the left: the tip is its right edge
                                            // with a left-pointing head.
                                            p1.X += 48;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X + 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight below: the tip is the child's top edge
                                        // (centre Y − 27) with a downward head.
                                        p1.Y -= 27;
                                        Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y - 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The downward stroke completes the rectangle-child case for a
                                    // moved loop.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                            }
                        }
                        else if (_Item_Connected_To.ConnectionType == ConnectorType.OnlyEnd_Loop)
                        {
                            // OnlyEnd_Loop outgoing: the child is also a loop view, so both ends
                            // use offsets 120 and 100 and the bend threshold is 40.
                            LoopItemVerLabView Connector_Child = _Item_Connected_To.Child as LoopItemVerLabView;
                            // A child loop at Left 500, Top 150 and a moved loop at Left 0, Top 0
                            // give p1 = (620,250) and p2 = (120,100), so the horizontal layout is
                            // chosen.
                            Point p1 = new Point(InkCanvas.GetLeft(Connector_Child) + 120, InkCanvas.GetTop(Connector_Child) + 100);
                            Point p2 = new Point(InkCanvas.GetLeft(Item_Moved) + 120, InkCanvas.GetTop(Item_Moved) + 100);

                            if (Math.Abs(p2.X - p1.X) > Math.Abs(p2.Y - p1.Y))
                            {
                                if (p2.X < p1.X)
                                {
                                    // The moved loop is left of the child, so the path starts at
                                    // its right edge. Continuing the example: start (240,100),
                                    // corner (620,100).
                                    Line_Start = new StylusPoint(p2.X + 120, p2.Y);
                                    Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.Y - p1.Y) > 40)
                                    {
                                        if (p1.Y > p2.Y)
                                        {
                                            // The child loop is lower by more than 40: the tip is
                                            // its top edge, (620,150) in the example.
                                            p1.Y -= 100;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y - 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child loop is higher: the tip is its bottom edge
                                            // (centre Y + 100).
                                            p1.Y += 100;

                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_End.Y = p1.Y + 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y + 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is the child loop's left
                                        // edge (centre X − 120).
                                        p1.X -= 120;
                                        Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X - 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X - 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The loop-to-loop outgoing stroke is stored on _connect_to
                                    // and kept in Last_Down_Stroke.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                                else
                                {
                                    // The moved loop is at or right of the child, so the path
                                    // starts at its left edge. With p2 = (720,100) and p1 =
                                    // (120,300): start (600,100), corner (120,100).
                                    Line_Start = new StylusPoint(p2.X - 120, p2.Y);
                                    Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.Y - p1.Y) > 40)
                                    {
                                        if (p1.Y > p2.Y)
                                        {
                                            // The child loop is lower: the tip is its top edge,
                                            // (120,200) in the example.
                                            p1.Y -= 100;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y - 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child loop is higher by more than 40: the tip is
                                            // its bottom edge.
                                            p1.Y += 100;

                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y + 6;
                                            Cursor1_End.X = p1.X - 3;
                                            Cursor2_End.Y = p1.Y + 6;
                                            Cursor2_End.X = p1.X + 3;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Within 40 vertically: the tip is the child loop's right
                                        // edge (centre X + 120) and the head points left.
                                        p1.X += 120;
                                        Line_End = new StylusPoint(p1.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 3;
                                        Cursor1_End.X = Line_End.X + 6;
                                        Cursor2_End.Y = Line_End.Y + 3;
                                        Cursor2_End.X = Line_End.X + 6;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The leftward loop-to-loop stroke is shared with the child
                                    // loop's _connect_from.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                            }
                            else
                            {
                                // Vertical layout with the moved loop lower: the path starts at
                                // its top edge. With p2 = (120,700) and p1 = (420,100): start
                                // (120,600), corner (120,100).
                                if (p2.Y > p1.Y)
                                {
                                    Line_Start = new StylusPoint(p2.X, p2.Y - 100);
                                    Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                    StylusPointCollection Line = new StylusPointCollection();
                                    // A sideways offset above 40 sends the path into the child
                                    // loop's side. Otherwise it rises into its bottom edge.
                                    if (Math.Abs(p2.X - p1.X) > 40)
                                    {
                                        if (p1.X > p2.X)
                                        {
                                            // The child loop is to the right: the tip is its left
                                            // edge, (300,100) in the example.
                                            p1.X -= 120;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X - 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child loop is to the left: the tip is its right
                                            // edge (centre X + 120).
                                            p1.X += 120;
                                            StylusPoint p = Line_End;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X + 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight above: the tip is the child loop's
                                        // bottom edge (centre Y + 100).
                                        p1.Y += 100;
                                        Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y + 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The upward loop-to-loop stroke is stored and shared like the
                                    // others.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                                else
                                {
                                    // The moved loop is above or level: the path starts at its
                                    // bottom edge. With p2 = (120,100) and p1 = (420,700): start
                                    // (120,200), corner (120,700).
                                    Line_Start = new StylusPoint(p2.X, p2.Y + 100);
                                    Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                    StylusPoint p = Line_End;
                                    StylusPointCollection Line = new StylusPointCollection();
                                    if (Math.Abs(p2.X - p1.X) > 40)
                                    {
                                        if (p1.X > p2.X)
                                        {
                                            // The child loop is to the right: the tip is its left
                                            // edge, (300,700) in the example.
                                            p1.X -= 120;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X - 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X - 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child loop is to the left: the tip is its right
                                            // edge with a left-pointing head.
                                            p1.X += 120;
                                            StylusPoint sp = new StylusPoint(p1.X, p1.Y);
                                            Cursor1_Start = sp;
                                            Cursor2_Start = sp;
                                            Cursor1_End.Y = p1.Y - 3;
                                            Cursor1_End.X = p1.X + 6;
                                            Cursor2_End.Y = p1.Y + 3;
                                            Cursor2_End.X = p1.X + 6;
                                            Line.Add(Line_Start);
                                            Line.Add(Line_End);
                                            Line.Add(p);
                                            Line.Add(sp);
                                            Line.Add(Cursor1_Start);
                                            Line.Add(Cursor1_End);
                                            Line.Add(Cursor2_Start);
                                            Line.Add(Cursor2_End);
                                        }
                                    }
                                    else
                                    {
                                        // Nearly straight below: the tip is the child loop's top
                                        // edge (centre Y − 100) with a downward head.
                                        p1.Y -= 100;
                                        Line_End = new StylusPoint(Line_Start.X, p1.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - 6;
                                        Cursor1_End.X = Line_End.X + 3;
                                        Cursor2_End.Y = Line_End.Y - 6;
                                        Cursor2_End.X = Line_End.X - 3;
                                        Line.Add(Line_Start);
                                        Line.Add(Line_End);
                                        Line.Add(Cursor1_Start);
                                        Line.Add(Cursor1_End);
                                        Line.Add(Cursor2_Start);
                                        Line.Add(Cursor2_End);
                                    }
                                    // The downward loop-to-loop stroke completes the last
                                    // child-side layout.
                                    Item_Moved._connect_to.ConnectorStroke = new Stroke(Line);
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                    Item_Moved._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                    WorkSpace.Strokes.Add(Item_Moved._connect_to.ConnectorStroke);
                                    Last_Down_Stroke = Item_Moved._connect_to.ConnectorStroke;
                                    Connector_Child._connect_from = Item_Moved._connect_to;
                                }
                            }
                        }
                        // The child-side write-back for a moved loop: Last_Down_Stroke goes onto
                        // _Item_Connected_To, which becomes the loop's _connect_to.
                        _Item_Connected_To.ConnectorStroke = Last_Down_Stroke;
                        Item_Moved._connect_to = _Item_Connected_To;
                    }
                }
                // Both tracking fields are set to null so the next release has nothing extra to
                // remove. The strokes they pointed at stay on the canvas, reachable through the
                // link objects' ConnectorStroke.
                if (Last_Down_Stroke != null)
                {
                    Last_Down_Stroke = null;
                }
                if (Last_Up_Stroke != null)
                {
                    Last_Up_Stroke = null;
                }
            }
        }
    }
}
