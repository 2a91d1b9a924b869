/*
 * Moves flowchart elements on the WorkSpace ink canvas while the mouse is dragged. It first
 * decides from the press point and the system drag thresholds whether a press has become a drag.
 * ItemMoveType then picks the behaviour: modes 1 and 2 place one dragged element at the cursor,
 * clamped to the canvas limits, and mode 3 shifts the whole multi-selection by the cursor's
 * movement since the previous event. After a group shift it follows each moved element's connector
 * chain upstream and downstream, replacing every old connector stroke with a newly routed arrow
 * stroke. All of this runs on window fields such as _isDown, _startPoint, MoveTarget and the
 * selection corners and collection, and this handler never resets _isDown or _isDragging.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shell;

namespace WPFPriviRel
{
    public partial class FlowChartContent : Window
    {
        //鼠标移动时的回调函数
        private void WorkSpace_PreviewMouseMove_Handler(object sender, MouseEventArgs e)
        {   
            // A drag can only begin while _isDown is set. Moving with the button up falls through
            // both blocks and changes nothing, so hovering never moves an element or redraws a
            // connector.
            if (_isDown)
            {
                // The press becomes a drag once the cursor is further from _startPoint than the
                // system minimum drag distance on either axis, measured in WorkSpace coordinates.
                // For example, with a threshold of 4, a press at (100,100) followed by a move to
                // (103,100) is still a click, while a move to (105,100) or (100,95) starts the
                // drag. The test is skipped once _isDragging is already true, so the threshold is
                // only checked until the first crossing.
                if (!_isDragging &&
                    (Math.Abs(e.GetPosition(WorkSpace).X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(e.GetPosition(WorkSpace).Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    // Nothing in this handler clears the flag again, so every later move event of
                    // the gesture goes straight to the move code below without repeating the
                    // distance test.
                    _isDragging = true;
                }


            }
            // This block runs in the same event that crossed the threshold, so the element already
            // jumps on that first qualifying move. ItemMoveType chooses what moves: 1 one
            // ActionRectangle, 2 one LoopItemVerLabView, 3 the whole multi-selection. Any other
            // value leaves everything in place even though the drag flag is set. The three tests
            // are separate ifs, but only one value can match.
            if (_isDown && _isDragging)
            {
                // Single-rectangle drag: the position is computed absolutely from the current
                // cursor, not from a delta. The element therefore snaps so that the cursor sits 48
                // units in from its left edge and 27 down from its top, whatever point of the
                // element was pressed.
                if (ItemMoveType == 1)
                {
                    // MoveTarget is cast with as, so this branch relies on it holding an
                    // ActionRectangle whenever ItemMoveType is 1; the cast result is what the
                    // attached-property setters below receive.
                    ActionRectangle MoveingTarget = MoveTarget as ActionRectangle;
                    // _startPoint is overwritten with the current cursor on every event. In this
                    // mode only the new value is used, to derive the element's edges, so the press
                    // point is lost once dragging starts.
                    _startPoint = Mouse.GetPosition(WorkSpace);
                    // The four edges describe a 96 by 54 box centred on the cursor, 27 above and
                    // below and 48 left and right. For a cursor at (200,150) the box spans top
                    // 123, left 152, bottom 177 and right 248, and the element's top-left corner
                    // becomes (152,123).
                    double RectTop = _startPoint.Y - 27;
                    double RectLeft = _startPoint.X - 48;
                    double RectBottom = _startPoint.Y + 27;
                    double RectRight = _startPoint.X + 48;
                    // Top and left are clamped at zero so the element cannot leave the canvas
                    // upward or leftward. A cursor at (30,10) gives top -17 and left -18, both
                    // raised to 0, so the element rests in the corner and the cursor is no longer
                    // at its centre.
                    if (RectTop < 0)
                    {
                        RectTop = 0;
                    }
                    if (RectLeft < 0)
                    {
                        RectLeft = 0;
                    }
                    // When the bottom edge would pass 40000, the top is fixed at 40000 minus 108,
                    // that is 39892, instead of following the cursor. For a cursor at Y 39990 the
                    // bottom would be 40017, so the top becomes 39892, and any further downward
                    // motion leaves it there.
                    if (RectBottom > 40000)
                    {
                        RectTop = 40000 - 54 * 2;
                    }
                    // The right-hand limit works the same way: once the right edge would pass
                    // 40000, the left is fixed at 40000 minus 192, that is 39808. A cursor at X
                    // 39980, whose right edge would be 40028, lands the element there.
                    if (RectRight > 40000)
                    {
                        RectLeft = 40000 - 96 * 2;
                    }
                    // Placement is stored in the InkCanvas Top and Left attached properties. That
                    // is where the InkCanvas reads an element's position from, and where the
                    // connector routing in mode 3 reads it back with GetTop and GetLeft.
                    InkCanvas.SetTop(MoveingTarget, RectTop);
                    InkCanvas.SetLeft(MoveingTarget, RectLeft);
                }
                // Loop-item drag: the top-left corner is placed with the same offsets as mode 1
                // (cursor minus 27 and minus 48), but the far-edge tests use cursor plus 54 and
                // plus 96, so they trigger earlier. The fixed values used when they trigger are
                // the same 39892 and 39808 as in mode 1.
                if (ItemMoveType == 2)
                {
                    // MoveTarget must hold a LoopItemVerLabView in this mode for the
                    // attached-property calls to receive an element; as with mode 1 the cast uses
                    // as.
                    LoopItemVerLabView MoveingTarget = MoveTarget as LoopItemVerLabView;
                    _startPoint = Mouse.GetPosition(WorkSpace);
                    double RectTop = _startPoint.Y - 27;
                    double RectLeft = _startPoint.X - 48;
                    // Example: a cursor at Y 39960 gives a bottom of 40014, which exceeds 40000
                    // and fixes the top at 39892. In mode 1 the same cursor gives a bottom of
                    // 39987, so there the top would still follow the cursor at 39933.
                    double RectBottom = _startPoint.Y + 54;
                    double RectRight = _startPoint.X + 96;
                    // The zero clamps match mode 1: a cursor at (20,40) gives left -28, raised to
                    // 0, and top 13, which is kept.
                    if (RectTop < 0)
                    {
                        RectTop = 0;
                    }
                    if (RectLeft < 0)
                    {
                        RectLeft = 0;
                    }
                    if (RectBottom > 40000)
                    {
                        RectTop = 40000 - 54 * 2;
                    }
                    // A cursor at X 39910 gives a right edge of 40006, so the left is fixed at
                    // 39808. Below that threshold the left simply follows the cursor minus 48.
                    if (RectRight > 40000)
                    {
                        RectLeft = 40000 - 96 * 2;
                    }
                    // Modes 1 and 2 move only the dragged element; no connector stroke is removed
                    // or redrawn in these branches, only the group move below rebuilds strokes.
                    InkCanvas.SetTop(MoveingTarget, RectTop);
                    InkCanvas.SetLeft(MoveingTarget, RectLeft);
                }
                // Group drag: the selection moves by the cursor's displacement since the previous
                // event, so positions accumulate in small steps rather than being recomputed from
                // the press point.
                if (ItemMoveType == 3)
                {
                    double Multi_Chose_Area_W = Multi_Choose_Point2.X - Multi_Choose_Point1.X;
                    double Multi_Chose_Area_H = Multi_Choose_Point2.Y - Multi_Choose_Point1.Y;
                    // The offset is the difference between the current cursor and _startPoint,
                    // which after the first group move holds the previous event's cursor. Moving
                    // from (200,200) to (215,190) gives offSetX 15 and offSetY -10.
                    Point PointNow = Mouse.GetPosition(WorkSpace);
                    double offSetX = PointNow.X - _startPoint.X;
                    double offSetY = PointNow.Y - _startPoint.Y;
                     // _startPoint takes the raw cursor before the offset is clamped. A move
                     // blocked at a limit is therefore not remembered: when the cursor comes back,
                     // the selection follows from the new cursor position instead of first
                     // catching up the distance that was blocked.
                     _startPoint = PointNow;
                    // The far corner of the selection box may not pass 3000 horizontally; the
                    // offset is reduced to the remaining room. With Multi_Choose_Point2.X at 2900
                    // and a requested offset of 150, offSetX becomes 100 and the box ends exactly
                    // at 3000.
                    if (Multi_Choose_Point2.X + offSetX > 3000)
                    {
                        offSetX = 3000 - Multi_Choose_Point2.X;
                    }
                    // The vertical limit for the far corner is 2000. With Multi_Choose_Point2.Y at
                    // 1990 and a requested offset of 25, offSetY becomes 10.
                    if (Multi_Choose_Point2.Y + offSetY > 2000)
                    {
                        offSetY = 2000 - Multi_Choose_Point2.Y;
                    }
                    // The near corner may not go below zero on either axis. These lower clamps run
                    // after the upper ones, so if both apply, as for a box wider than the 3000
                    // range, the zero limit is the one that holds.
                    if (Multi_Choose_Point1.X + offSetX < 0)
                    {
                        offSetX = 0 - Multi_Choose_Point1.X;
                    }
                    // Example: with Multi_Choose_Point1.Y at 5 and a requested offset of -20,
                    // offSetY becomes -5 and the box's top edge lands on 0.
                    if (Multi_Choose_Point1.Y + offSetY < 0)
                    {
                        offSetY = 0 - Multi_Choose_Point1.Y;
                    }
                    // Both corners shift by the same clamped offset, so the box keeps its width
                    // and height and stays aligned with the elements shifted next. The clamps only
                    // look at these corners, so the elements are held inside the limits only as
                    // far as they lie within the box.
                    Multi_Choose_Point1 = new Point(Multi_Choose_Point1.X + offSetX, Multi_Choose_Point1.Y + offSetY);
                    Multi_Choose_Point2 = new Point(Multi_Choose_Point2.X + offSetX, Multi_Choose_Point2.Y + offSetY);
                    // Each selected element is shifted relative to its own current Left and Top,
                    // so elements keep their spacing. No per-element limit is applied here, only
                    // the box-based offset from above.
                    for (int i = 0; i < Multi_Chose_Collection.Count; i++)
                    {
                        UIElement element = Multi_Chose_Collection[i];
                        double left = InkCanvas.GetLeft(element) + offSetX;
                        double top = InkCanvas.GetTop(element) + offSetY;
                        InkCanvas.SetLeft(element, left);
                        InkCanvas.SetTop(element, top);
                    }
                    // Collection_Moving is a separate working list holding the same elements. The
                    // chain walks below remove entries they have handled from this list, which
                    // leaves Multi_Chose_Collection itself untouched for later drags.
                    Collection<UIElement> Collection_Moving = new Collection<UIElement>();
                    for (int j = 0; j < Multi_Chose_Collection.Count; j++)
                    {
                        Collection_Moving.Add(Multi_Chose_Collection[j]);
                    }
                    // Each pass takes the element at index 0, redraws the connectors reachable
                    // from it, and removes it at the end of the pass. The walks also remove
                    // neighbours whose links they have redrawn, so such neighbours are not used as
                    // starting points again. The loop ends when the list is empty; an empty
                    // selection skips it entirely.
                    while(Collection_Moving.Count > 0)
                    {
                        UIElement element = Collection_Moving[0];
                        // Only ActionRectangle and LoopItemVerLabView are told apart here; when
                        // the cast to ActionRectangle fails, the element is handled by the
                        // loop-item branch.
                        ActionRectangle ACtion_ele = element as ActionRectangle;
                        UIElement Next_element = element;
                        // Connected records an incoming connector (the element is a child) and
                        // ConnectTO an outgoing one (the element is a parent). They decide which
                        // of the upstream and downstream walks below run; an element with neither
                        // only gets moved.
                        bool Connected = false;
                        bool ConnectTO = false;
                        // These new Connector objects are placeholders. They are replaced by the
                        // element's real connectors when the flags are set, and are never drawn or
                        // removed when the flags stay false.
                        Connector Left_Connector = new Connector();
                        Connector Right_Connector = new Connector();

                        if (ACtion_ele != null)
                        {
                            // When Item_be_Connected is set, _connect_from is taken as the
                            // incoming connector for the upstream walk; Item_Connected likewise
                            // selects _connect_to for the downstream walk.
                            if (ACtion_ele.Item_be_Connected)
                            {
                                Left_Connector = ACtion_ele._connect_from;
                                Connected = true;
                            }
                            if (ACtion_ele.Item_Connected)
                            {
                                Right_Connector = ACtion_ele._connect_to;
                                ConnectTO = true;
                            }
                        }
                        else
                        {
                            // Any element that is not an ActionRectangle is read as a
                            // LoopItemVerLabView, so the working list is expected to contain only
                            // these two types. Its incoming flag is spelled Item_Be_Connected,
                            // unlike the rectangle's Item_be_Connected.
                            LoopItemVerLabView _Loop_item = element as LoopItemVerLabView;
                            if (_Loop_item.Item_Be_Connected)
                            {
                                Left_Connector = _Loop_item._connect_from;
                                Connected = true;
                            }
                            if (_Loop_item.Item_Connected)
                            {
                                Right_Connector = _Loop_item._connect_to;
                                ConnectTO = true;
                            }
                        }

                        // Upstream walk: starting from the element's incoming connector, it
                        // redraws that link, steps to the parent's own incoming connector, and
                        // repeats while the next parent is still in Collection_Moving.
                        if (Connected)
                        {
                            // ISFINDED ends this walk. It is set only by the continuation test at
                            // the end of each round, when the next connector's parent is not in
                            // the working list.
                            bool ISFINDED = false;
                            while (!ISFINDED)
                            {
                                // The old stroke is looked up by reference in WorkSpace.Strokes
                                // and removed if present. An index of -1, for a stroke no longer
                                // on the canvas, skips the removal, and a new stroke is still
                                // added below.
                                int index = WorkSpace.Strokes.IndexOf(Left_Connector.ConnectorStroke);
                                if (!(index == -1))
                                {
                                    WorkSpace.Strokes.RemoveAt(index);
                                }
                                // The four ConnectionType cases differ in the element type at each
                                // end and therefore in the anchor offsets. From the casts: AB
                                // joins two ActionRectangles, OnlyEnd_Normal has an
                                // ActionRectangle parent and a loop-item child, OnlyEnd_Loop joins
                                // two loop items, and EndNormal_AB has a loop-item parent and an
                                // ActionRectangle child.
                                if (Left_Connector.ConnectionType == ConnectorType.AB)
                                {
                                    ActionRectangle Child_Rec = Left_Connector.Child as ActionRectangle;
                                    ActionRectangle Parent_Rec = Left_Connector.Parent as ActionRectangle;
                                    // Each ActionRectangle is reduced to its centre, 48 right of
                                    // and 27 below its top-left corner. Left 100 and top 100 give
                                    // (148,127). These centre points decide the routing below, and
                                    // the ±48 and ±27 offsets then reach the rectangle's edges.
                                    Point ChildCor = new Point(InkCanvas.GetLeft(Child_Rec) + (48), InkCanvas.GetTop(Child_Rec) + (27));
                                    Point ParentCor = new Point(InkCanvas.GetLeft(Parent_Rec) + 48, InkCanvas.GetTop(Parent_Rec) + 27);
                                    // A new Connector is built for each redraw rather than
                                    // updating the old one, and further down it replaces the old
                                    // one on both elements.
                                    Connector _connect = new Connector();
                                    // The route starts along the axis with the larger centre
                                    // distance. With a parent centre (148,127) and a child centre
                                    // (448,327), dx 300 exceeds dy 200, so the arrow leaves the
                                    // parent's side horizontally. Equal distances fail the strict
                                    // test and take the vertical routing.
                                    if (Math.Abs(ParentCor.X - ChildCor.X) > Math.Abs(ParentCor.Y - ChildCor.Y))
                                    {
                                        // Parent left of the child: the line leaves the parent's
                                        // right edge and runs at the parent's height to the
                                        // child's centre column.
                                        if (ParentCor.X < ChildCor.X)
                                        {
                                            // With the parent centre (148,127) the start is
                                            // (196,127), and the horizontal run ends at (448,127),
                                            // directly above a child centre of (448,327).
                                            // Line_Start and Line_End are not locals, so each
                                            // route overwrites the window's values.
                                            Line_Start = new StylusPoint(ParentCor.X + 48, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            // Line_End1 is a copy of the corner point, since
                                            // StylusPoint is a struct, so the corner appears twice
                                            // in the polyline.
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            // A vertical gap of more than 20 adds a second,
                                            // vertical leg from the corner to the child's top or
                                            // bottom edge. A gap of 20 or less is drawn as one
                                            // straight run that ignores the child's Y.
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                // Child below the parent: the leg ends on the
                                                // child's top edge, 27 above its centre. In the
                                                // running example ChildCor.Y goes from 327 to 300,
                                                // giving the tip (448,300).
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    // Both arrowhead lines start at the tip. Only X and
                                                    // Y of Cursor1_End and Cursor2_End are set, so any
                                                    // other StylusPoint data they carry, such as
                                                    // pressure, comes from earlier use.
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    // The arrowhead is two short lines from the tip,
                                                    // each 6 up and 3 to one side, so it points down
                                                    // into the child. For the tip (448,300) the barb
                                                    // ends are (445,294) and (451,294).
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    // A Stroke is a single polyline, so order matters:
                                                    // start, corner, corner, tip, then tip to barb, tip
                                                    // to barb. This draws the shaft and then both
                                                    // arrowhead lines by returning to the tip between
                                                    // them.
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    // Child above the parent: the leg ends on the
                                                    // child's bottom edge, 27 below its centre, and the
                                                    // barbs sit 6 further down so the head points up. A
                                                    // child centre (448,100) gives the tip (448,127) and
                                                    // barb ends (445,133) and (451,133).
                                                    ChildCor.Y = ChildCor.Y + 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Nearly level case: the run ends 48 short of the
                                                // child's centre, at its left edge, with barbs 6
                                                // back and 3 above and below, pointing right. Parent
                                                // centre (148,127) and child centre (448,137) give
                                                // dy 10, a run from (196,127) to (400,127), and barb
                                                // ends (394,124) and (394,130).
                                                Line_End.X = Line_End.X - 48;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X - 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X - 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            // Every connector built in this handler gets the same
                                            // pen, 4 by 4, Aqua, not a highlighter, so all
                                            // branches produce identically styled links.
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            // Adding the stroke to WorkSpace.Strokes makes it
                                            // visible. The same reference stays in
                                            // _connect.ConnectorStroke, which is what the IndexOf
                                            // lookup at the top of a later redraw searches for.
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent right of the child: the mirror image,
                                            // starting at the parent's left edge (centre X minus
                                            // 48) and running left to the child's centre column.
                                            Line_Start = new StylusPoint(ParentCor.X - 48, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    // Child below, approached from the right: the same
                                                    // top-edge tip, 27 above the child's centre, with
                                                    // the head pointing down.
                                                    ChildCor.Y = ChildCor.Y - 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading left: the run stops 48 past the
                                                // child's centre, at its right edge, and the barbs
                                                // lie 6 to the right so the head points left. A run
                                                // ending at centre X 300 is moved to 348, with barb
                                                // ends at X 354.
                                                Line_End.X = Line_End.X + 48;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X + 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X + 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    else
                                    {
                                        // Vertical-first routing, used when the vertical distance
                                        // is at least the horizontal one. Parent below the child:
                                        // the line leaves the parent's top edge, 27 above its
                                        // centre, and climbs at the parent's X to the child's
                                        // centre row.
                                        if (ParentCor.Y > ChildCor.Y)
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y - 27);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            // Here the bend test uses the horizontal gap. More
                                            // than 20 adds a horizontal leg to the child's left or
                                            // right edge; otherwise the vertical run is shortened
                                            // to end at the child's bottom edge.
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    // Child to the right: the leg ends 48 left of the
                                                    // child's centre, and barbs 6 to the left and 3 up
                                                    // or down make the head point right. A child centre
                                                    // (400,127) gives the tip (352,127) with barb ends
                                                    // (346,124) and (346,130).
                                                    ChildCor.X = ChildCor.X - 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X - 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    // Child to the left: the leg ends on the child's
                                                    // right edge, 48 right of its centre, with barbs 6
                                                    // further right so the head points left.
                                                    ChildCor.X = ChildCor.X + 48; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X + 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Nearly aligned case: with parent centre (148,327)
                                                // and child centre (160,127), dx is 12, so the run
                                                // from (148,300) stops 27 below the child centre at
                                                // (148,154). Barb ends (151,160) and (145,160) point
                                                // the head up; the child's X is not used.
                                                Line_End.Y = Line_End.Y + 27;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y + 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y + 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent above the child: the line leaves the parent's
                                            // bottom edge, 27 below its centre, and runs down at
                                            // the parent's X to the child's centre row.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y + 27);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    // In this half the barbs are computed from ChildCor
                                                    // rather than cor_Child; both hold the same
                                                    // coordinates here, because cor_Child was just built
                                                    // from ChildCor.
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X - 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 48; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X + 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Nearly aligned, child below: the run stops on the
                                                // child's top edge, 27 above its centre, and the
                                                // barbs lie 6 above the tip so the head points down
                                                // into the child.
                                                Line_End.Y = Line_End.Y - 27;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y - 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    // The new connector records both ends and the type. It is
                                    // stored as the child's incoming link and the parent's
                                    // outgoing link, taking the place of the old connector whose
                                    // stroke was removed at the start of this round.
                                    _connect.Parent = Parent_Rec;
                                    _connect.Child = Child_Rec;
                                    _connect.ConnectionType = ConnectorType.AB;
                                    Child_Rec._connect_from = _connect;
                                    Parent_Rec._connect_to = _connect;
                                    // The walk moves one link upstream by taking the parent's
                                    // incoming connector. The continuation test below reads the
                                    // parent of that connector to decide whether another round
                                    // runs.
                                    Left_Connector = Parent_Rec._connect_from;
                                    // Elements reached by the walk are dropped from the working
                                    // list so they are not used as later starting points. The
                                    // starting element at index 0 is kept, because the end of the
                                    // pass removes it with RemoveAt(0), which relies on it still
                                    // being first.
                                    if (!Child_Rec.Equals(Collection_Moving[0]))
                                    {
                                        Collection_Moving.Remove(Child_Rec as UIElement);
                                    }
                                }
                                else if (Left_Connector.ConnectionType == ConnectorType.OnlyEnd_Normal)
                                {
                                    // Rectangle parent with a loop-item child: the parent keeps
                                    // the rectangle offsets 48 and 27, while the child's anchor is
                                    // 120 right of and 100 below its top-left corner.
                                    LoopItemVerLabView Child_Rec = Left_Connector.Child as LoopItemVerLabView;
                                    ActionRectangle Parent_Rec = Left_Connector.Parent as ActionRectangle;
                                    // Example: a loop item at left 400, top 300 is anchored at
                                    // (520,400), and a rectangle at left 100, top 100 at
                                    // (148,127). dx 372 exceeds dy 273, so the route starts
                                    // horizontally from the rectangle's right edge at (196,127).
                                    Point ChildCor = new Point(InkCanvas.GetLeft(Child_Rec) + (120), InkCanvas.GetTop(Child_Rec) + (100));
                                    Point ParentCor = new Point(InkCanvas.GetLeft(Parent_Rec) + 48, InkCanvas.GetTop(Parent_Rec) + 27);
                                    Connector _connect = new Connector();
                                    if (Math.Abs(ParentCor.X - ChildCor.X) > Math.Abs(ParentCor.Y - ChildCor.Y))
                                    {
                                        if (ParentCor.X < ChildCor.X)
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X + 48, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    // The vertical leg ends 100 above the loop item's
                                                    // anchor. For anchor (520,400) the corner is
                                                    // (520,127), the tip (520,300), and the barb ends
                                                    // (517,294) and (523,294), pointing down.
                                                    ChildCor.Y = ChildCor.Y - 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    // Loop-item child above the parent: the tip is 100
                                                    // below its anchor and the barbs 6 lower, so the
                                                    // head points up.
                                                    ChildCor.Y = ChildCor.Y + 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading right: the run stops 100 short
                                                // of the loop item's anchor X. An anchor at X 520
                                                // gives a tip at 420 and barb ends at X 414.
                                                Line_End.X = Line_End.X - 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X - 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X - 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent right of the loop-item child: the line leaves
                                            // the rectangle's left edge, centre X minus 48, and
                                            // runs left at the parent's height.
                                            Line_Start = new StylusPoint(ParentCor.X - 48, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading left: the run ends 120 right of
                                                // the loop item's anchor X, so an anchor at X 520
                                                // gives a tip at 640 with barb ends at X 646. The
                                                // rightward level case above uses 100 instead.
                                                Line_End.X = Line_End.X + 120;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X + 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X + 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    else
                                    {
                                        if (ParentCor.Y > ChildCor.Y)
                                        {
                                            // Vertical-first with the rectangle parent below: the
                                            // line leaves 27 above the rectangle's centre and
                                            // climbs to the loop item's anchor row.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y - 27);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    // A horizontal leg to a loop-item child on the right
                                                    // ends 120 left of its anchor X. An anchor (520,100)
                                                    // gives the tip (400,100) and barb ends (394,97) and
                                                    // (394,103).
                                                    ChildCor.X = ChildCor.X - 120;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X - 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 120; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X + 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent below: the run stops 100
                                                // below the loop item's anchor, so an anchor Y of
                                                // 100 puts the tip at 200 and the barb ends at Y
                                                // 206.
                                                Line_End.Y = Line_End.Y + 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y + 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y + 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Rectangle parent above the loop item: the line
                                            // leaves 27 below the rectangle's centre and descends
                                            // to the loop item's anchor row.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y + 27);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 120;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X - 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 120; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X + 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent above: the tip is 100 above
                                                // the loop item's anchor, with barbs 6 higher so the
                                                // head points down.
                                                Line_End.Y = Line_End.Y - 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y - 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    // Same relinking as the AB case. Keeping the type as
                                    // OnlyEnd_Normal makes the next redraw choose the
                                    // rectangle-to-loop-item offsets again.
                                    _connect.Parent = Parent_Rec;
                                    _connect.Child = Child_Rec;
                                    _connect.ConnectionType = ConnectorType.OnlyEnd_Normal;
                                    Child_Rec._connect_from = _connect;
                                    Parent_Rec._connect_to = _connect;
                                    // Taking the rectangle parent's incoming connector continues
                                    // the walk. That connector's type can be any of the four, so
                                    // the next round may switch case.
                                    Left_Connector = Parent_Rec._connect_from;
                                    if (!Child_Rec.Equals(Collection_Moving[0]))
                                    {
                                        Collection_Moving.Remove(Child_Rec as UIElement);
                                    }
                                }
                                else if (Left_Connector.ConnectionType == ConnectorType.OnlyEnd_Loop)
                                {
                                    // Loop item to loop item: both ends use the 120 and 100 anchor
                                    // offsets, so every edge offset in this case is 120
                                    // horizontally or 100 vertically.
                                    LoopItemVerLabView Child_Rec = Left_Connector.Child as LoopItemVerLabView;
                                    LoopItemVerLabView Parent_Rec = Left_Connector.Parent as LoopItemVerLabView;
                                    Point ChildCor = new Point(InkCanvas.GetLeft(Child_Rec) + (120), InkCanvas.GetTop(Child_Rec) + (100));
                                    // Example: a parent at left 0, top 0 and a child at left 500,
                                    // top 300 give anchors (120,100) and (620,400). dx 500 beats
                                    // dy 300, so the line leaves at (240,100) and runs to the
                                    // corner (620,100).
                                    Point ParentCor = new Point(InkCanvas.GetLeft(Parent_Rec) + 120, InkCanvas.GetTop(Parent_Rec) + 100);
                                    Connector _connect = new Connector();
                                    if (Math.Abs(ParentCor.X - ChildCor.X) > Math.Abs(ParentCor.Y - ChildCor.Y))
                                    {
                                        if (ParentCor.X < ChildCor.X)
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X + 120, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    // For that example the child is below and dy exceeds
                                                    // 20, so the tip is 100 above the child anchor at
                                                    // (620,300), with barb ends (617,294) and (623,294).
                                                    ChildCor.Y = ChildCor.Y - 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading right: the run stops 120 short
                                                // of the child anchor's X. For an anchor at X 620
                                                // that is a run to (500,100) with barb ends at X
                                                // 494.
                                                Line_End.X = Line_End.X - 120;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X - 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X - 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent right of the child: the line leaves 120 left
                                            // of the parent's anchor and runs left at the parent's
                                            // anchor height.
                                            Line_Start = new StylusPoint(ParentCor.X - 120, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading left: the tip is 120 right of
                                                // the child's anchor, with barbs 6 further right so
                                                // the head points left.
                                                Line_End.X = Line_End.X + 120;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X + 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X + 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    else
                                    {
                                        if (ParentCor.Y > ChildCor.Y)
                                        {
                                            // Vertical-first, parent below: the line leaves 100
                                            // above the parent's anchor and climbs to the child's
                                            // anchor row.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y - 100);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    // A horizontal leg to a child on the right ends 120
                                                    // left of the child's anchor, with the head pointing
                                                    // right.
                                                    ChildCor.X = ChildCor.X - 120;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X - 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 120; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X + 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent below: the tip sits 100 below
                                                // the child's anchor, with barbs 6 lower so the head
                                                // points up.
                                                Line_End.Y = Line_End.Y + 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y + 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y + 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent above the child: the line leaves 100 below
                                            // the parent's anchor and descends to the child's
                                            // anchor row.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y + 100);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 120;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X - 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 120; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X + 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent above: the tip is 100 above
                                                // the child's anchor, with barbs 6 higher so the
                                                // head points down.
                                                Line_End.Y = Line_End.Y - 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y - 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    // Relinks both loop items and keeps the OnlyEnd_Loop type.
                                    // Loop items carry their own _connect_from and _connect_to, so
                                    // the walk continues through them the same way as through
                                    // rectangles.
                                    _connect.Parent = Parent_Rec;
                                    _connect.Child = Child_Rec;
                                    _connect.ConnectionType = ConnectorType.OnlyEnd_Loop;
                                    Child_Rec._connect_from = _connect;
                                    Parent_Rec._connect_to = _connect;
                                    Left_Connector = Parent_Rec._connect_from;
                                    if (!Child_Rec.Equals(Collection_Moving[0]))
                                    {
                                        Collection_Moving.Remove(Child_Rec as UIElement);
                                    }
                                }
                                else if (Left_Connector.ConnectionType == ConnectorType.EndNormal_AB)
                                {
                                    // Loop-item parent with a rectangle child: the parent's exit
                                    // point uses the 120 and 100 anchor offsets, while the child's
                                    // edges are 48 and 27 from its centre.
                                    ActionRectangle Child_Rec = Left_Connector.Child as ActionRectangle;
                                    LoopItemVerLabView Parent_Rec = Left_Connector.Parent as LoopItemVerLabView;
                                    Point ChildCor = new Point(InkCanvas.GetLeft(Child_Rec) + (48), InkCanvas.GetTop(Child_Rec) + (27));
                                    // Example: a parent at left 0, top 0 (anchor (120,100)) and a
                                    // child at left 400, top 80 (centre (448,107)). dx 328 beats
                                    // dy 7, and dy is not over 20, so the line runs from (240,100)
                                    // to (400,100) with barb ends (394,97) and (394,103).
                                    Point ParentCor = new Point(InkCanvas.GetLeft(Parent_Rec) + 120, InkCanvas.GetTop(Parent_Rec) + 100);
                                    Connector _connect = new Connector();
                                    if (Math.Abs(ParentCor.X - ChildCor.X) > Math.Abs(ParentCor.Y - ChildCor.Y))
                                    {
                                        if (ParentCor.X < ChildCor.X)
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X + 120, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    // Rectangle child below: the tip is on its top edge,
                                                    // 27 above its centre, with the head pointing down.
                                                    ChildCor.Y = ChildCor.Y - 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.X = Line_End.X - 48;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X - 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X - 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent right of the child: the line leaves 120 left
                                            // of the parent's anchor and runs left at the anchor's
                                            // height.
                                            Line_Start = new StylusPoint(ParentCor.X - 120, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading left: the tip is the rectangle
                                                // child's right edge, 48 right of its centre, with
                                                // barbs 6 further right.
                                                Line_End.X = Line_End.X + 48;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X + 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X + 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    else
                                    {
                                        if (ParentCor.Y > ChildCor.Y)
                                        {
                                            // Vertical-first, parent below: the line leaves 100
                                            // above the loop item's anchor and climbs to the
                                            // rectangle's centre row.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y - 100);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    // A leg to a rectangle on the right ends at its left
                                                    // edge, 48 left of its centre, with the head
                                                    // pointing right.
                                                    ChildCor.X = ChildCor.X - 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X - 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X + 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent below: the tip is the
                                                // rectangle's bottom edge, 27 below its centre, with
                                                // the head pointing up.
                                                Line_End.Y = Line_End.Y + 27;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y + 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y + 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent above: the line leaves 100 below the loop
                                            // item's anchor and descends to the rectangle's centre
                                            // row.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y + 100);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X - 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 48; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X + 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent above: the tip is the
                                                // rectangle's top edge, 27 above its centre, with
                                                // the head pointing down.
                                                Line_End.Y = Line_End.Y - 27;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y - 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    // Relinks with type EndNormal_AB and then moves upstream
                                    // through the loop-item parent's incoming connector.
                                    _connect.Parent = Parent_Rec;
                                    _connect.Child = Child_Rec;
                                    _connect.ConnectionType = ConnectorType.EndNormal_AB;
                                    Child_Rec._connect_from = _connect;
                                    Parent_Rec._connect_to = _connect;
                                    Left_Connector = Parent_Rec._connect_from;
                                    if (!Child_Rec.Equals(Collection_Moving[0]))
                                    {
                                        Collection_Moving.Remove(Child_Rec as UIElement);
                                    }
                                }
                                // Continuation test: the walk runs another round only if the
                                // parent at the far end of the next connector is still in the
                                // working list; otherwise ISFINDED ends this upstream walk.
                                bool ISNEXTFind = false;
                                for (int i = 0; i < Collection_Moving.Count; i++)
                                {
                                    UIElement Right = Left_Connector.Parent as UIElement;
                                    // The comparison is by reference, so the very same element
                                    // object must be in the list; UIElement does not define its
                                    // own equality operator.
                                    if (Collection_Moving[i] == Left_Connector.Parent)
                                    {
                                        ISNEXTFind = true;
                                        // Setting i to Count stops the search at the first match.
                                        i = Collection_Moving.Count;
                                    }
                                }
                                // With no match the upstream walk for this starting element ends,
                                // and control moves on to the downstream walk if the element has
                                // an outgoing connector.
                                if (!ISNEXTFind)
                                {
                                    ISFINDED = true;
                                }
                            }
                        }
                        // Downstream walk: the mirror of the upstream one. It starts from the
                        // element's outgoing connector, steps to each child's outgoing connector,
                        // and continues while the next child is still in the working list.
                        if (ConnectTO)
                        {
                            bool ISFINDED = false;
                            while (!ISFINDED)
                            {
                                // As in the upstream walk, the old stroke is removed only when it
                                // is found by reference; an index of -1 skips removal and a new
                                // stroke is still drawn.
                                int index = WorkSpace.Strokes.IndexOf(Right_Connector.ConnectorStroke);
                                if (!(index == -1))
                                {
                                    WorkSpace.Strokes.RemoveAt(index);
                                }
                                // The geometry of each type matches the upstream walk exactly.
                                // Only the step to the next connector and the element dropped from
                                // the working list differ.
                                if (Right_Connector.ConnectionType == ConnectorType.AB)
                                {
                                    ActionRectangle Child_Rec = Right_Connector.Child as ActionRectangle;
                                    ActionRectangle Parent_Rec = Right_Connector.Parent as ActionRectangle;
                                    Point ChildCor = new Point(InkCanvas.GetLeft(Child_Rec) + (48), InkCanvas.GetTop(Child_Rec) + (27));
                                    Point ParentCor = new Point(InkCanvas.GetLeft(Parent_Rec) + 48, InkCanvas.GetTop(Parent_Rec) + 27);
                                    Connector _connect = new Connector();
                                    // Same dominant-axis rule. A parent centre (148,127) and a
                                    // child centre (160,427) give dx 12 and dy 300, so the line
                                    // drops from the parent's bottom edge at (148,154) toward the
                                    // child's row 427.
                                    if (Math.Abs(ParentCor.X - ChildCor.X) > Math.Abs(ParentCor.Y - ChildCor.Y))
                                    {
                                        if (ParentCor.X < ChildCor.X)
                                        {
                                            // Parent left of the child: the start is the parent's
                                            // right edge, centre X plus 48.
                                            Line_Start = new StylusPoint(ParentCor.X + 48, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    // Child below: the tip is on the child's top edge,
                                                    // 27 above its centre, pointing down.
                                                    ChildCor.Y = ChildCor.Y - 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case: the tip is on the child's left edge,
                                                // 48 short of its centre, pointing right.
                                                Line_End.X = Line_End.X - 48;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X - 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X - 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent right of the child: the start is the parent's
                                            // left edge, centre X minus 48.
                                            Line_Start = new StylusPoint(ParentCor.X - 48, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.X = Line_End.X + 48;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X + 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X + 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    else
                                    {
                                        if (ParentCor.Y > ChildCor.Y)
                                        {
                                            // Parent below the child: the start is on the parent's
                                            // top edge, 27 above its centre.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y - 27);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X - 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 48; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X + 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.Y = Line_End.Y + 27;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y + 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y + 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent above the child: the start is on the parent's
                                            // bottom edge, 27 below its centre.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y + 27);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X - 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 48; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X + 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent above: with the example
                                                // centres (148,127) and (160,427), the run from
                                                // (148,154) stops at (148,400) on the child's top
                                                // edge, with barb ends (151,394) and (145,394).
                                                Line_End.Y = Line_End.Y - 27;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y - 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    // Relinks the pair and sets the type back to AB, so a later
                                    // redraw takes the rectangle-to-rectangle offsets again.
                                    _connect.Parent = Parent_Rec;
                                    _connect.Child = Child_Rec;
                                    _connect.ConnectionType = ConnectorType.AB;
                                    Child_Rec._connect_from = _connect;
                                    Parent_Rec._connect_to = _connect;
                                    // Downstream step: the next connector is the child's outgoing
                                    // one, so the walk follows the flow away from the starting
                                    // element.
                                    Right_Connector = Child_Rec._connect_to;
                                    // The parent just handled is dropped from the working list
                                    // unless it is the starting element at index 0, which the pass
                                    // removes itself at the end.
                                    if (!Parent_Rec.Equals(Collection_Moving[0]))
                                    {
                                        Collection_Moving.Remove(Parent_Rec as UIElement);
                                    }
                                }
                                else if (Right_Connector.ConnectionType == ConnectorType.OnlyEnd_Normal)
                                {
                                    // Rectangle parent and loop-item child, walked downstream: the
                                    // child's anchor is 120 right of and 100 below its top-left
                                    // corner, the parent's centre 48 and 27 in.
                                    LoopItemVerLabView Child_Rec = Right_Connector.Child as LoopItemVerLabView;
                                    ActionRectangle Parent_Rec = Right_Connector.Parent as ActionRectangle;
                                    Point ChildCor = new Point(InkCanvas.GetLeft(Child_Rec) + (120), InkCanvas.GetTop(Child_Rec) + (100));
                                    Point ParentCor = new Point(InkCanvas.GetLeft(Parent_Rec) + 48, InkCanvas.GetTop(Parent_Rec) + 27);
                                    Connector _connect = new Connector();
                                    if (Math.Abs(ParentCor.X - ChildCor.X) > Math.Abs(ParentCor.Y - ChildCor.Y))
                                    {
                                        if (ParentCor.X < ChildCor.X)
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X + 48, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    // Loop-item child below: the tip is 100 above its
                                                    // anchor, pointing down.
                                                    ChildCor.Y = ChildCor.Y - 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading right: the run stops 100 short
                                                // of the child anchor's X.
                                                Line_End.X = Line_End.X - 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X - 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X - 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X - 48, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading left: the tip is 120 right of
                                                // the child anchor's X, with the head pointing left.
                                                Line_End.X = Line_End.X + 120;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X + 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X + 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    else
                                    {
                                        if (ParentCor.Y > ChildCor.Y)
                                        {
                                            // Parent below: the line leaves 27 above the
                                            // rectangle's centre and climbs to the loop item's
                                            // anchor row.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y - 27);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    // A leg to a loop item on the right ends 120 left of
                                                    // its anchor.
                                                    ChildCor.X = ChildCor.X - 120;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X - 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 120; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X + 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent below: the tip is 100 below
                                                // the child anchor, pointing up.
                                                Line_End.Y = Line_End.Y + 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y + 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y + 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y + 27);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 120;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X - 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 120; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X + 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Aligned case, parent above: the tip is 100 above
                                                // the child anchor, pointing down.
                                                Line_End.Y = Line_End.Y - 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y - 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    _connect.Parent = Parent_Rec;
                                    _connect.Child = Child_Rec;
                                    _connect.ConnectionType = ConnectorType.OnlyEnd_Normal;
                                    Child_Rec._connect_from = _connect;
                                    Parent_Rec._connect_to = _connect;
                                    // Steps downstream to the loop-item child's outgoing connector
                                    // for the continuation test.
                                    Right_Connector = Child_Rec._connect_to;
                                    if (!Parent_Rec.Equals(Collection_Moving[0]))
                                    {
                                        Collection_Moving.Remove(Parent_Rec as UIElement);
                                    }
                                }
                                else if (Right_Connector.ConnectionType == ConnectorType.OnlyEnd_Loop)
                                {
                                    // Loop item to loop item, walked downstream: all offsets are
                                    // 120 horizontally and 100 vertically.
                                    LoopItemVerLabView Child_Rec = Right_Connector.Child as LoopItemVerLabView;
                                    LoopItemVerLabView Parent_Rec = Right_Connector.Parent as LoopItemVerLabView;
                                    Point ChildCor = new Point(InkCanvas.GetLeft(Child_Rec) + (120), InkCanvas.GetTop(Child_Rec) + (100));
                                    // Example: a parent at left 0, top 0 and a child at left 10,
                                    // top 400 give anchors (120,100) and (130,500). dx 10 and dy
                                    // 400 make the route vertical, from (120,200) down to
                                    // (120,500), and since dx is not over 20 the run is shortened
                                    // later.
                                    Point ParentCor = new Point(InkCanvas.GetLeft(Parent_Rec) + 120, InkCanvas.GetTop(Parent_Rec) + 100);
                                    Connector _connect = new Connector();
                                    if (Math.Abs(ParentCor.X - ChildCor.X) > Math.Abs(ParentCor.Y - ChildCor.Y))
                                    {
                                        if (ParentCor.X < ChildCor.X)
                                        {
                                            // Parent left of the child: the start is 120 right of
                                            // the parent's anchor.
                                            Line_Start = new StylusPoint(ParentCor.X + 120, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // Level case heading right: the tip is 120 short of
                                                // the child anchor's X.
                                                Line_End.X = Line_End.X - 120;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X - 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X - 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X - 120, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 100;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.X = Line_End.X + 120;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X + 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X + 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    else
                                    {
                                        if (ParentCor.Y > ChildCor.Y)
                                        {
                                            // Parent below: the start is 100 above the parent's
                                            // anchor.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y - 100);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 120;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X - 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 120; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X + 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.Y = Line_End.Y + 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y + 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y + 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y + 100);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 120;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X - 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 120; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X + 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                // For the example above, the tip becomes (120,400),
                                                // with barb ends (123,394) and (117,394), so the
                                                // head points down into the child.
                                                Line_End.Y = Line_End.Y - 100;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y - 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    _connect.Parent = Parent_Rec;
                                    _connect.Child = Child_Rec;
                                    _connect.ConnectionType = ConnectorType.OnlyEnd_Loop;
                                    Child_Rec._connect_from = _connect;
                                    Parent_Rec._connect_to = _connect;
                                    // Steps to the child loop item's outgoing connector.
                                    Right_Connector = Child_Rec._connect_to;
                                    if (!Parent_Rec.Equals(Collection_Moving[0]))
                                    {
                                        Collection_Moving.Remove(Parent_Rec as UIElement);
                                    }
                                }
                                else if (Right_Connector.ConnectionType == ConnectorType.EndNormal_AB)
                                {
                                    // Loop-item parent and rectangle child, walked downstream: the
                                    // parent uses the 120 and 100 anchor offsets, the child the
                                    // rectangle offsets 48 and 27.
                                    ActionRectangle Child_Rec = Right_Connector.Child as ActionRectangle;
                                    LoopItemVerLabView Parent_Rec = Right_Connector.Parent as LoopItemVerLabView;
                                    Point ChildCor = new Point(InkCanvas.GetLeft(Child_Rec) + (48), InkCanvas.GetTop(Child_Rec) + (27));
                                    // Example: a parent at left 300, top 300 (anchor (420,400))
                                    // and a child at left 100, top 100 (centre (148,127)). dx 272
                                    // is below dy 273, so the route is vertical, leaving 100 above
                                    // the anchor at (420,300) and climbing to (420,127).
                                    Point ParentCor = new Point(InkCanvas.GetLeft(Parent_Rec) + 120, InkCanvas.GetTop(Parent_Rec) + 100);
                                    Connector _connect = new Connector();
                                    if (Math.Abs(ParentCor.X - ChildCor.X) > Math.Abs(ParentCor.Y - ChildCor.Y))
                                    {
                                        if (ParentCor.X < ChildCor.X)
                                        {
                                            // Parent left of the child: the start is 120 right of
                                            // the parent's anchor.
                                            Line_Start = new StylusPoint(ParentCor.X + 120, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.X = Line_End.X - 48;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X - 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X - 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent right of the child: the start is 120 left of
                                            // the parent's anchor.
                                            Line_Start = new StylusPoint(ParentCor.X - 120, ParentCor.Y);
                                            Line_End = new StylusPoint(ChildCor.X, Line_Start.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.Y - ChildCor.Y) > 20)
                                            {
                                                if (ChildCor.Y > ParentCor.Y)
                                                {
                                                    ChildCor.Y = ChildCor.Y - 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y - 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.Y = ChildCor.Y + 27;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y + 6;
                                                    Cursor1_End.X = cor_Child.X - 3;
                                                    Cursor2_End.Y = cor_Child.Y + 6;
                                                    Cursor2_End.X = cor_Child.X + 3;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.X = Line_End.X + 48;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 3;
                                                Cursor1_End.X = Line_End.X + 6;
                                                Cursor2_End.Y = Line_End.Y + 3;
                                                Cursor2_End.X = Line_End.X + 6;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    else
                                    {
                                        if (ParentCor.Y > ChildCor.Y)
                                        {
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y - 100);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X - 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    // For the example, the child lies to the left, so
                                                    // the tip is its right edge at (196,127), with barb
                                                    // ends (202,124) and (202,130), pointing the head
                                                    // left into the rectangle.
                                                    ChildCor.X = ChildCor.X + 48; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = cor_Child.Y - 3;
                                                    Cursor1_End.X = cor_Child.X + 6;
                                                    Cursor2_End.Y = cor_Child.Y + 3;
                                                    Cursor2_End.X = cor_Child.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.Y = Line_End.Y + 27;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y + 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y + 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                        else
                                        {
                                            // Parent above the rectangle child: the start is 100
                                            // below the loop item's anchor.
                                            Line_Start = new StylusPoint(ParentCor.X, ParentCor.Y + 100);
                                            Line_End = new StylusPoint(Line_Start.X, ChildCor.Y);
                                            StylusPoint Line_End1 = Line_End;
                                            StylusPointCollection points = new StylusPointCollection();
                                            if (Math.Abs(ParentCor.X - ChildCor.X) > 20)
                                            {
                                                if (ChildCor.X > ParentCor.X)
                                                {
                                                    ChildCor.X = ChildCor.X - 48;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X - 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X - 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                                else
                                                {
                                                    ChildCor.X = ChildCor.X + 48; ;
                                                    StylusPoint cor_Child = new StylusPoint(ChildCor.X, ChildCor.Y);
                                                    Cursor1_Start = cor_Child;
                                                    Cursor2_Start = cor_Child;
                                                    Cursor1_End.Y = ChildCor.Y - 3;
                                                    Cursor1_End.X = ChildCor.X + 6;
                                                    Cursor2_End.Y = ChildCor.Y + 3;
                                                    Cursor2_End.X = ChildCor.X + 6;
                                                    points.Add(Line_Start);
                                                    points.Add(Line_End);
                                                    points.Add(Line_End1);
                                                    points.Add(cor_Child);
                                                    points.Add(Cursor1_Start);
                                                    points.Add(Cursor1_End);
                                                    points.Add(Cursor2_Start);
                                                    points.Add(Cursor2_End);
                                                }
                                            }
                                            else
                                            {
                                                Line_End.Y = Line_End.Y - 27;
                                                Cursor1_Start = Line_End;
                                                Cursor2_Start = Line_End;
                                                Cursor1_End.Y = Line_End.Y - 6;
                                                Cursor1_End.X = Line_End.X + 3;
                                                Cursor2_End.Y = Line_End.Y - 6;
                                                Cursor2_End.X = Line_End.X - 3;
                                                points.Add(Line_Start);
                                                points.Add(Line_End);
                                                points.Add(Cursor1_Start);
                                                points.Add(Cursor1_End);
                                                points.Add(Cursor2_Start);
                                                points.Add(Cursor2_End);
                                            }
                                            _connect.ConnectorStroke = new Stroke(points);
                                            _connect.ConnectorStroke.DrawingAttributes.Height = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Width = 4;
                                            _connect.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                            _connect.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                            WorkSpace.Strokes.Add(_connect.ConnectorStroke);
                                        }
                                    }
                                    _connect.Parent = Parent_Rec;
                                    _connect.Child = Child_Rec;
                                    _connect.ConnectionType = ConnectorType.EndNormal_AB;
                                    Child_Rec._connect_from = _connect;
                                    Parent_Rec._connect_to = _connect;
                                    // Continues downstream from the rectangle child's outgoing
                                    // connector.
                                    Right_Connector = Child_Rec._connect_to;
                                    if (!Parent_Rec.Equals(Collection_Moving[0]))
                                    {
                                        Collection_Moving.Remove(Parent_Rec as UIElement);
                                    }
                                }
                                // Downstream continuation test: the walk goes on only while the
                                // child of the next connector is still in the working list.
                                bool ISNEXTFind = false;
                                for(int i=0;i < Collection_Moving.Count;i++)
                                {
                                    // Right holds only the next connector's child as a UIElement,
                                    // for the reference comparison below.
                                    UIElement Right = Right_Connector.Child as UIElement;
                                    if (Collection_Moving[i] == Right)
                                    {
                                        ISNEXTFind = true;
                                        // Setting i to Count stops the search at the first match.
                                        i = Collection_Moving.Count;
                                    }
                                }
                                // With no match the downstream walk ends for this starting
                                // element.
                                if (!ISNEXTFind)
                                {
                                    ISFINDED = true;
                                }
                            }
                        }
                        // The starting element is removed only after both walks. The walks never
                        // remove index 0, so it stays first throughout the pass and this removes
                        // exactly the element that was processed.
                        Collection_Moving.RemoveAt(0);
                    }
                }
            }
        }
    }
}
