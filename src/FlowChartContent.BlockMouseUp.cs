/*
 * Handles the left-button release on a flow-chart block (an ActionRectangle). The release ends any
 * pending multi-selection and, when a connection drag is under way, turns that drag into a
 * permanent connector with an arrow. The handler works on shared window state set by earlier mouse
 * steps: the multi-selection flags and collection, the connect flags, ConnectTarget with its
 * ConnectType, StartPoint, and the preview stroke LastStroke. On a successful connect it removes
 * the preview, routes a horizontal or vertical line from ConnectTarget to the released block, and
 * draws it as one ink stroke with the arrowhead folded into the same point list. It then links a
 * new Connector to both ends and records it in ConnectorCollection. Both the cancel path and the
 * build path clear the connect fields, and a pending loop connection released here is dropped
 * along with its preview stroke.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Ink;



namespace WPFPriviRel
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        #region Mouse_Event

        /// <summary>
        /// Runs when the mouse is released over a block. Sender is the block under the pointer and
        /// becomes the child end of the connector, while ConnectTarget, picked in an earlier step,
        /// becomes the parent. The stages below run in a fixed order: clear multi-selection, cancel
        /// if the block already has an incoming link, build the connector, then drop any
        /// loop-connect preview.
        /// </summary>
        private void NewRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Any release on a block while Is_Multi_Chosed is set ends the multi-selection, so the
            // highlight on every chosen element is removed before connection handling starts.
            if (Is_Multi_Chosed)
            {
                foreach (UIElement uiele in Multi_Chose_Collection)
                {
                    // The collection mixes two element kinds; the as-cast with its null check
                    // picks out ActionRectangle, and every other element is handled as a
                    // LoopItemVerLabView.
                    ActionRectangle ar = uiele as ActionRectangle;

                    if (ar != null) //是一般item
                    {
                        ar.BorderRectangle.Fill = Brushes.Transparent;
                    }
                    else              //是循环vlab item
                    {
                        // Loop items show selection through the border of their layout root rather
                        // than a fill, so the border brush is cleared instead.
                        LoopItemVerLabView lv = uiele as LoopItemVerLabView;
                        lv.LayoutRoot.BorderBrush = Brushes.Transparent;
                    }
                }

                // The anchor point and both flags are reset together so the multi-selection state
                // is fully cleared; this handler itself tests only Is_Multi_Chosed.
                Multi_Choose_Start_Point = new Point(0, 0); //多选功能设置
                Is_Multi_Chosen = false;
                Is_Multi_Chosed = false;
            }




            // The handler is used on ActionRectangle blocks; souarc and the later source both
            // refer to this same released block.
            ActionRectangle souarc = sender as ActionRectangle;
            //****************************************************************************************************//
            //此时应该优先判断是否正被连接，如果是且没有连上终点，则删除该连线；如果连上，则继续判断其他
            if (souarc.Item_be_Connected) //if是
            {
                // A block that already has an incoming connector cannot take another one here. The
                // preview stroke is removed and the connect state is cleared, and because
                // Is_Connecting becomes false, the building step below is skipped.
                WorkSpace.Strokes.Remove(LastStroke);
                Is_Connecting = false;
                LastStroke = null;
                Is_Connecting = false;
                ConnectTarget = null;
                ConnectType = 0;
            }//再判断其他情况！is item be connected
            //****************************************************************************************************//
            //画连线的步骤2
            if (_toConnetct && Is_Connecting && sender != ConnectTarget)
            {
                // A connector is built only when a connect drag is active and the release is on a
                // different block than ConnectTarget, so this path never links a block to itself.
                // Each connector takes the next value of the window-wide ItemConnectionNumber
                // counter.
                Connector cnt = new Connector();
                // startflag records whether the parent block is a start item, so that block can be
                // stored in Start_AR once the connector is wired.
                bool startflag = false;

                ItemConnectionNumber++;
                cnt.ConnectionNumber = this.ItemConnectionNumber;


                // Marking the released block as connected here is what makes the earlier
                // Item_be_Connected check cancel a second incoming link on a later release.
                souarc.Item_be_Connected = true;
                souarc._connect_from = cnt;

                // The rubber-band preview drawn during the drag is removed before the final stroke
                // is added, so only one line remains on the canvas.
                if (LastStroke != null)
                {
                    WorkSpace.Strokes.Remove(LastStroke);
                    LastStroke = null;
                }


                // source is the same block as souarc; both names are used below for the child end.
                ActionRectangle source = sender as ActionRectangle;

                // ConnectType 1 means the parent is another ActionRectangle, so the line leaves it
                // at offsets of 48 sideways or 27 up or down from StartPoint.
                if (ConnectType == 1)
                {
                    if (LastStroke != null)
                    {
                        WorkSpace.Strokes.Remove(LastStroke);
                    }
                    // ConnectTarget is cast to ActionRectangle on this path, and its start-item
                    // status is read before its fields are changed.
                    ActionRectangle target = ConnectTarget as ActionRectangle;
                    //判断connectTarget是否是Start_Item，如果是，则在Start数组中对应的位置写该item
                    if (target.Is_Start_Item)
                    {
                        startflag = true;
                    }
                    // Both ends are flagged, so the parent knows it has an outgoing link and the
                    // child knows it has an incoming one.
                    target.Item_Connected = true;
                    source.Item_be_Connected = true;


                    // EndPoint becomes the released block's top-left corner plus (48, 27); the
                    // edge offsets below are measured from this point. StartPoint is not set here
                    // and must already hold the matching point of ConnectTarget from the earlier
                    // connect step.
                    EndPoint.X = (double)InkCanvas.GetLeft(source) + 48;
                    EndPoint.Y = (double)InkCanvas.GetTop(source) + 27;


                    // The route follows the larger gap. When the horizontal distance is larger,
                    // the line leaves the parent's left or right side and runs horizontally first;
                    // equal gaps take the vertical route. Example: StartPoint (100,100) and
                    // EndPoint (348,200) give 248 > 100, so the horizontal route is used.
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {


                        // The released block lies to the right of the parent, so the line starts
                        // 48 right of StartPoint and runs level to the released block's X.
                        if (StartPoint.X < EndPoint.X)
                        {
                            Line_Start = new StylusPoint(StartPoint.X + 48, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);

                            // StylusPoint is a struct, so temp is an independent copy of the
                            // corner point, and it is added as a repeated corner in the elbow
                            // case.
                            StylusPoint temp = Line_End;

                            // A single stroke draws both the line and the arrowhead, because the
                            // point list is drawn as one polyline: each barb is drawn by going
                            // from the tip out and then back to the tip.
                            StylusPointCollection spc = new StylusPointCollection();
                            // More than 20 units of vertical offset gives an L-shaped route that
                            // turns at the corner and ends on the released block's top or bottom
                            // edge; otherwise the blocks count as level and a straight line is
                            // drawn.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                            {

                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // The released block is below, so the tip sits 27 above its
                                    // centre, on its top edge, and the barbs rise 6 with 3 to
                                    // either side, making a downward arrow. Example: EndPoint
                                    // (348,200) gives the tip (348,173) and barb ends (345,167)
                                    // and (351,167), so the path runs (148,100), (348,100),
                                    // (348,173).
                                    EndPoint.Y -= 27;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y - 6;
                                    Cursor1_End.X = Arrow_Point.X - 3;

                                    Cursor2_End.Y = Arrow_Point.Y - 6;
                                    Cursor2_End.X = Arrow_Point.X + 3;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    // The corner is listed twice (Line_End, then temp), and the
                                    // tip is listed again as each barb's start, so the elbow list
                                    // holds eight points.
                                    spc.Add(temp);//头尾各3个点

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }
                                else
                                {
                                    // The released block is above, so the tip moves 27 down onto
                                    // its bottom edge and the barbs reach 6 below it, pointing the
                                    // arrow up.
                                    EndPoint.Y += 27;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y + 6;
                                    Cursor1_End.X = Arrow_Point.X - 3;

                                    Cursor2_End.Y = Arrow_Point.Y + 6;
                                    Cursor2_End.X = Arrow_Point.X + 3;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }

                            }
                            else
                            {
                                // In the level case the line stops 48 short of the released
                                // block's centre X, on its left edge, and the barbs trail 6 to the
                                // left with 3 above and below, giving a right-pointing arrow.
                                // Example: StartPoint (100,100) and EndPoint (348,100) draw from
                                // (148,100) to (300,100), with barb ends at (294,97) and
                                // (294,103).
                                Line_End.X -= 48;
                                Cursor1_Start = Line_End;      //0
                                Cursor2_Start = Line_End;      //1
                                Cursor1_End.Y = Line_End.Y - 3;//2
                                Cursor1_End.X = Line_End.X - 6;
                                Cursor2_End.Y = Line_End.Y + 3;//3
                                Cursor2_End.X = Line_End.X - 6;

                                // The straight case adds six points: start, tip, then tip, barb,
                                // tip, barb.
                                spc.Add(Line_Start);
                                spc.Add(Line_End);
                                spc.Add(Cursor1_Start);//4
                                spc.Add(Cursor1_End);
                                spc.Add(Cursor2_Start);
                                spc.Add(Cursor2_End);
                            }

                            // The stroke is stored on the connector and also added to
                            // WorkSpace.Strokes, so the same Stroke object is both the drawn line
                            // and the connector's record of it.
                            cnt.ConnectorStroke = new Stroke(spc);

                            // The pen is 4 by 4, aqua and not a highlighter; each route below
                            // repeats these settings.
                            cnt.ConnectorStroke.DrawingAttributes.Height = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Width = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cnt.ConnectorStroke.DrawingAttributes.IsHighlighter = false; //设置笔画(做最简单的直线)
                            WorkSpace.Strokes.Add(cnt.ConnectorStroke);
                        }
                        else
                        {
                            // The released block lies to the left, so the line starts on the
                            // parent's left side, 48 left of StartPoint, and runs left to the
                            // released block's X.
                            Line_Start = new StylusPoint(StartPoint.X - 48, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);

                            StylusPoint temp = Line_End;

                            StylusPointCollection spc = new StylusPointCollection();
                            // The elbow arrowheads here match the rightward case because the last
                            // segment is vertical either way; only the straight case reverses
                            // direction.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                            {

                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // As in the rightward route, a released block below gets its
                                    // tip on its top edge and a downward arrow.
                                    EndPoint.Y -= 27;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y - 6;
                                    Cursor1_End.X = Arrow_Point.X - 3;

                                    Cursor2_End.Y = Arrow_Point.Y - 6;
                                    Cursor2_End.X = Arrow_Point.X + 3;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }
                                else
                                {
                                    // This mirrors the case above: the tip sits on the released
                                    // block's bottom edge and the arrow points up.
                                    EndPoint.Y += 27;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y + 6;
                                    Cursor1_End.X = Arrow_Point.X - 3;

                                    Cursor2_End.Y = Arrow_Point.Y + 6;
                                    Cursor2_End.X = Arrow_Point.X + 3;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }

                            }
                            else
                            {
                                // In the level case the line stops on the released block's right
                                // edge, 48 right of its centre, and the barbs trail 6 to the
                                // right, so the arrow points left. Example: StartPoint (400,100)
                                // and EndPoint (148,100) give a line from (352,100) to (196,100),
                                // with barb ends at (202,97) and (202,103).
                                Line_End.X += 48;
                                Cursor1_Start = Line_End;      //0
                                Cursor2_Start = Line_End;      //1
                                Cursor1_End.Y = Line_End.Y - 3;//2
                                Cursor1_End.X = Line_End.X + 6;
                                Cursor2_End.Y = Line_End.Y + 3;//3
                                Cursor2_End.X = Line_End.X + 6;//4

                                spc.Add(Line_Start);
                                spc.Add(Line_End);
                                spc.Add(Cursor1_Start);//4
                                spc.Add(Cursor1_End);
                                spc.Add(Cursor2_Start);
                                spc.Add(Cursor2_End);
                            }

                            // Same pen settings as the other routes, so every connector drawn by
                            // this handler looks alike.
                            cnt.ConnectorStroke = new Stroke(spc);

                            cnt.ConnectorStroke.DrawingAttributes.Height = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Width = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cnt.ConnectorStroke.DrawingAttributes.IsHighlighter = false; //设置笔画(做最简单的直线)
                            WorkSpace.Strokes.Add(cnt.ConnectorStroke);
                        }
                    }
                    else
                    {


                        // This is the vertical route, taken when the vertical gap is at least as
                        // large as the horizontal one. A larger StartPoint.Y means the released
                        // block is above, so the line leaves the parent's top edge, 27 above
                        // StartPoint, and runs up to the released block's Y.
                        if (StartPoint.Y > EndPoint.Y)
                        {
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 27);

                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);

                            StylusPoint temp = Line_End;

                            StylusPointCollection spc = new StylusPointCollection();
                            // More than 20 units of horizontal offset gives an elbow that turns
                            // sideways at the corner and ends on the released block's left or
                            // right edge.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {

                                if (EndPoint.X > StartPoint.X)
                                {
                                    // The released block is to the right, so the tip is on its
                                    // left edge, 48 left of centre, and barbs trailing 6 to the
                                    // left make a right-pointing arrow. Example: StartPoint
                                    // (100,300) and EndPoint (248,100) give Line_Start (100,273),
                                    // corner (100,100), tip (200,100), and barb ends (194,97) and
                                    // (194,103).
                                    EndPoint.X -= 48;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y - 3;
                                    Cursor1_End.X = Arrow_Point.X - 6;

                                    Cursor2_End.Y = Arrow_Point.Y + 3;
                                    Cursor2_End.X = Arrow_Point.X - 6;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }
                                else
                                {
                                    // The released block is to the left, so the tip sits on its
                                    // right edge and the barbs extend 6 to the right, pointing the
                                    // arrow left.
                                    EndPoint.X += 48;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y - 3;
                                    Cursor1_End.X = Arrow_Point.X + 6;

                                    Cursor2_End.Y = Arrow_Point.Y + 3;
                                    Cursor2_End.X = Arrow_Point.X + 6;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }

                            }
                            else
                            {
                                // In the level case the line runs straight up and stops 27 below
                                // the released block's centre, on its bottom edge, with barbs 6
                                // below the tip so the arrow points up.
                                Line_End.Y += 27;
                                Cursor1_Start = Line_End;       //0
                                Cursor2_Start = Line_End;       //1
                                Cursor1_End.Y = Line_End.Y + 6; //2
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y + 6; //3
                                Cursor2_End.X = Line_End.X - 3; //4

                                spc.Add(Line_Start);
                                spc.Add(Line_End);
                                spc.Add(Cursor1_Start);
                                spc.Add(Cursor1_End);
                                spc.Add(Cursor2_Start);
                                spc.Add(Cursor2_End);
                            }

                            cnt.ConnectorStroke = new Stroke(spc);

                            cnt.ConnectorStroke.DrawingAttributes.Height = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Width = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cnt.ConnectorStroke.DrawingAttributes.IsHighlighter = false; //设置笔画(做最简单的直线)
                            WorkSpace.Strokes.Add(cnt.ConnectorStroke);
                        }
                        else
                        {
                            // The released block is below or at the same height, so the line
                            // leaves the parent's bottom edge, 27 below StartPoint, and runs down
                            // to the released block's Y.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 27);

                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);

                            StylusPoint temp = Line_End;

                            StylusPointCollection spc = new StylusPointCollection();
                            // The barbs here are computed from EndPoint after it has been shifted,
                            // which is the same point as Arrow_Point, so the arrowheads match
                            // those of the upward route.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {

                                if (EndPoint.X > StartPoint.X)
                                {
                                    EndPoint.X -= 48;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X - 6;

                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X - 6;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.X += 48;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X + 6;

                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X + 6;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }

                            }
                            else
                            {
                                // In the level case the line runs straight down and stops on the
                                // released block's top edge, 27 above its centre, with barbs 6
                                // above the tip so the arrow points down.
                                Line_End.Y -= 27;
                                Cursor1_Start = Line_End;       //0
                                Cursor2_Start = Line_End;       //1
                                Cursor1_End.Y = Line_End.Y - 6; //2
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y - 6; //3
                                Cursor2_End.X = Line_End.X - 3; //4

                                spc.Add(Line_Start);
                                spc.Add(Line_End);
                                spc.Add(Cursor1_Start);
                                spc.Add(Cursor1_End);
                                spc.Add(Cursor2_Start);
                                spc.Add(Cursor2_End);
                            }

                            cnt.ConnectorStroke = new Stroke(spc);

                            cnt.ConnectorStroke.DrawingAttributes.Height = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Width = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cnt.ConnectorStroke.DrawingAttributes.IsHighlighter = false; //设置笔画(做最简单的直线)
                            WorkSpace.Strokes.Add(cnt.ConnectorStroke);
                        }
                    }
                    // The connector records ConnectTarget as parent and the released block as
                    // child, and each block keeps a reference to it: the parent through
                    // _connect_to and the child through _connect_from.
                    cnt.Parent = ConnectTarget;
                    cnt.Child = sender;
                    cnt.ConnectionType = ConnectorType.AB;
                    target._connect_to = cnt;
                    source._connect_from = cnt;

                    // A start-item parent is written into Start_AR at the index held in its
                    // Item_Belonged field, replacing whatever that slot held.
                    if (startflag)
                    {
                        Start_AR[target.Item_Belonged] = target;
                    }
                }
                // ConnectType 2 means the parent is a LoopItemVerLabView. The routing matches type
                // 1, except that the start offsets are 120 sideways and 100 up or down and the
                // level threshold is 40, while the end still uses the block offsets 48 and 27.
                if (ConnectType == 2) //连接的是vlabitem
                {
                    if (LastStroke != null)
                    {
                        WorkSpace.Strokes.Remove(LastStroke);
                    }
                    // ConnectTarget is cast to LoopItemVerLabView on this path.
                    LoopItemVerLabView target = ConnectTarget as LoopItemVerLabView;
                    target.Item_Connected = true;
                    source.Item_be_Connected = true;


                    // EndPoint is computed as for type 1 because the child is still an
                    // ActionRectangle.
                    EndPoint.X = (double)InkCanvas.GetLeft(source) + 48;
                    EndPoint.Y = (double)InkCanvas.GetTop(source) + 27;


                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {


                        if (StartPoint.X < EndPoint.X)
                        {
                            // Example: StartPoint (100,100) and EndPoint (548,110) give a
                            // horizontal gap of 448 against 10, so the line starts at (220,100);
                            // since 10 is within 40, it ends straight at (500,100), with barb ends
                            // at (494,97) and (494,103).
                            Line_Start = new StylusPoint(StartPoint.X + 120, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);

                            StylusPoint temp = Line_End;

                            StylusPointCollection spc = new StylusPointCollection();
                            // Vertical offsets up to 40 count as level when the parent is a loop
                            // item, twice the threshold used between two blocks.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40)
                            {

                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // The downward arrow onto the released block's top edge is
                                    // built exactly as in the block-to-block route.
                                    EndPoint.Y -= 27;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y - 6;
                                    Cursor1_End.X = Arrow_Point.X - 3;

                                    Cursor2_End.Y = Arrow_Point.Y - 6;
                                    Cursor2_End.X = Arrow_Point.X + 3;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.Y += 27;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y + 6;
                                    Cursor1_End.X = Arrow_Point.X - 3;

                                    Cursor2_End.Y = Arrow_Point.Y + 6;
                                    Cursor2_End.X = Arrow_Point.X + 3;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }

                            }
                            else
                            {
                                // In the level case the line stops on the released block's left
                                // edge with a right-pointing arrow.
                                Line_End.X -= 48;
                                Cursor1_Start = Line_End;      //0
                                Cursor2_Start = Line_End;      //1
                                Cursor1_End.Y = Line_End.Y - 3;//2
                                Cursor1_End.X = Line_End.X - 6;
                                Cursor2_End.Y = Line_End.Y + 3;//3
                                Cursor2_End.X = Line_End.X - 6;//4

                                spc.Add(Line_Start);
                                spc.Add(Line_End);
                                spc.Add(Cursor1_Start);//4
                                spc.Add(Cursor1_End);
                                spc.Add(Cursor2_Start);
                                spc.Add(Cursor2_End);
                            }

                            cnt.ConnectorStroke = new Stroke(spc);

                            cnt.ConnectorStroke.DrawingAttributes.Height = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Width = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cnt.ConnectorStroke.DrawingAttributes.IsHighlighter = false; //设置笔画(做最简单的直线)
                            WorkSpace.Strokes.Add(cnt.ConnectorStroke);
                        }
                        else
                        {
                            // The released block is left of the loop item, so the line starts 120
                            // left of StartPoint.
                            Line_Start = new StylusPoint(StartPoint.X - 120, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);

                            StylusPoint temp = Line_End;

                            StylusPointCollection spc = new StylusPointCollection();
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40)
                            {

                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    EndPoint.Y -= 27;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y - 6;
                                    Cursor1_End.X = Arrow_Point.X - 3;

                                    Cursor2_End.Y = Arrow_Point.Y - 6;
                                    Cursor2_End.X = Arrow_Point.X + 3;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }
                                else
                                {
                                    // This mirrors the case above: the tip sits on the released
                                    // block's bottom edge with an upward arrow.
                                    EndPoint.Y += 27;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y + 6;
                                    Cursor1_End.X = Arrow_Point.X - 3;

                                    Cursor2_End.Y = Arrow_Point.Y + 6;
                                    Cursor2_End.X = Arrow_Point.X + 3;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }

                            }
                            else
                            {
                                // In the level case the line ends on the released block's right
                                // edge with a left-pointing arrow, as in the block-to-block route.
                                Line_End.X += 48;
                                Cursor1_Start = Line_End;      //0
                                Cursor2_Start = Line_End;      //1
                                Cursor1_End.Y = Line_End.Y - 3;//2
                                Cursor1_End.X = Line_End.X + 6;
                                Cursor2_End.Y = Line_End.Y + 3;//3
                                Cursor2_End.X = Line_End.X + 6;//4

                                spc.Add(Line_Start);
                                spc.Add(Line_End);
                                spc.Add(Cursor1_Start);//4
                                spc.Add(Cursor1_End);
                                spc.Add(Cursor2_Start);
                                spc.Add(Cursor2_End);
                            }

                            cnt.ConnectorStroke = new Stroke(spc);

                            cnt.ConnectorStroke.DrawingAttributes.Height = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Width = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cnt.ConnectorStroke.DrawingAttributes.IsHighlighter = false; //设置笔画(做最简单的直线)
                            WorkSpace.Strokes.Add(cnt.ConnectorStroke);
                        }
                    }
                    else
                    {


                        if (StartPoint.Y > EndPoint.Y)
                        {
                            // A vertical route from a loop item starts 100 above StartPoint
                            // instead of 27.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 100);

                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);

                            StylusPoint temp = Line_End;

                            StylusPointCollection spc = new StylusPointCollection();
                            // Sideways offsets up to 40 are drawn as a straight vertical line
                            // rather than an elbow.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40)
                            {

                                if (EndPoint.X > StartPoint.X)
                                {
                                    // The elbow ends on the released block's left edge with a
                                    // right-pointing arrow.
                                    EndPoint.X -= 48;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y - 3;
                                    Cursor1_End.X = Arrow_Point.X - 6;

                                    Cursor2_End.Y = Arrow_Point.Y + 3;
                                    Cursor2_End.X = Arrow_Point.X - 6;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.X += 48;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = Arrow_Point.Y - 3;
                                    Cursor1_End.X = Arrow_Point.X + 6;

                                    Cursor2_End.Y = Arrow_Point.Y + 3;
                                    Cursor2_End.X = Arrow_Point.X + 6;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }

                            }
                            else
                            {
                                // In the level case the arrow points up into the released block's
                                // bottom edge.
                                Line_End.Y += 27;
                                Cursor1_Start = Line_End;       //0
                                Cursor2_Start = Line_End;       //1
                                Cursor1_End.Y = Line_End.Y + 6; //2
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y + 6; //3
                                Cursor2_End.X = Line_End.X - 3; //4

                                spc.Add(Line_Start);
                                spc.Add(Line_End);
                                spc.Add(Cursor1_Start);
                                spc.Add(Cursor1_End);
                                spc.Add(Cursor2_Start);
                                spc.Add(Cursor2_End);
                            }

                            cnt.ConnectorStroke = new Stroke(spc);

                            cnt.ConnectorStroke.DrawingAttributes.Height = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Width = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cnt.ConnectorStroke.DrawingAttributes.IsHighlighter = false; //设置笔画(做最简单的直线)
                            WorkSpace.Strokes.Add(cnt.ConnectorStroke);
                        }
                        else
                        {
                            // The released block is below the loop item, so the line starts 100
                            // below StartPoint.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 100);

                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);

                            StylusPoint temp = Line_End;

                            StylusPointCollection spc = new StylusPointCollection();
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40)
                            {

                                if (EndPoint.X > StartPoint.X)
                                {
                                    // The elbow ends on the released block's left edge; barbs use
                                    // the shifted EndPoint, which equals the tip.
                                    EndPoint.X -= 48;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X - 6;

                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X - 6;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.X += 48;
                                    StylusPoint Arrow_Point = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Arrow_Point;
                                    Cursor2_Start = Arrow_Point;
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X + 6;

                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X + 6;

                                    spc.Add(Line_Start);
                                    spc.Add(Line_End);
                                    spc.Add(temp);//头尾各3个点!

                                    spc.Add(Arrow_Point);
                                    spc.Add(Cursor1_Start);
                                    spc.Add(Cursor1_End);
                                    spc.Add(Cursor2_Start);
                                    spc.Add(Cursor2_End);
                                }

                            }
                            else
                            {
                                // In the level case the arrow points down onto the released
                                // block's top edge.
                                Line_End.Y -= 27;
                                Cursor1_Start = Line_End;       //0
                                Cursor2_Start = Line_End;       //1
                                Cursor1_End.Y = Line_End.Y - 6; //2
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y - 6; //3
                                Cursor2_End.X = Line_End.X - 3; //4

                                spc.Add(Line_Start);
                                spc.Add(Line_End);
                                spc.Add(Cursor1_Start);
                                spc.Add(Cursor1_End);
                                spc.Add(Cursor2_Start);
                                spc.Add(Cursor2_End);
                            }

                            cnt.ConnectorStroke = new Stroke(spc);

                            cnt.ConnectorStroke.DrawingAttributes.Height = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Width = 4;
                            cnt.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cnt.ConnectorStroke.DrawingAttributes.IsHighlighter = false; //设置笔画(做最简单的直线)
                            WorkSpace.Strokes.Add(cnt.ConnectorStroke);
                        }
                    }
                    // The links are wired as for type 1 but tagged EndNormal_AB, and no start-item
                    // check is made for a loop-item parent.
                    cnt.Parent = ConnectTarget;
                    cnt.Child = sender;
                    cnt.ConnectionType = ConnectorType.EndNormal_AB;
                    target._connect_to = cnt;
                    source._connect_from = cnt;
                }







                // After building, the connector goes into ConnectorCollection and every connect
                // field is reset, so another connection needs a new ConnectTarget and StartPoint.
                _toConnetct = false;
                ConnectorCollection.Add(cnt);
                LastStroke = null;
                Is_Connecting = false;
                ConnectTarget = null;
                ConnectType = 0;
                // Item_be_Connected was already set at the top of this block; it is set again so
                // it stays true once the handler finishes.
                souarc.Item_be_Connected = true;
            }
            //循环连线
            if (_toLoopConnect && _isLoopConnecting)
            {
                // Releasing on an ordinary block while a loop connection is in progress creates no
                // link: the loop preview stroke is removed and both loop flags are cleared.
                if (Last_Loop_Stroke != null)
                {
                    WorkSpace.Strokes.Remove(Last_Loop_Stroke);
                }

                _toLoopConnect = false;
                _isLoopConnecting = false;

                // Last_Loop_Stroke is nulled after removal so no later step tries to remove a
                // stroke that is already off the canvas.
                Last_Loop_Stroke = null;
            }
        }
        #endregion
    }
}
