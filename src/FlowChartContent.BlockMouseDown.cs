/*
 * Handles mouse presses on the action rectangles of a flowchart window. A left-button press either
 * starts a link from the pressed node, when connect mode is armed, or, through the preview
 * handler, stores the node, the drag start point and the move type in window fields. A
 * double-click opens an editor for the node's values. WPF runs the preview handler before the
 * bubbling left-button handler, so the preview handler returns early in connect mode and leaves
 * that press to the connection code.
 */
namespace WPFPriviRel
{
    using HidSharp;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Bubbling left-button handler. It acts only while _toConnetct is armed, and it always
        /// marks the event handled so the press does not route on to parent elements.
        /// </summary>
        private void NewRect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this._toConnetct)
            {
                ActionRectangle actionRectangle = sender as ActionRectangle;
                // A node that already has Item_Connected set cannot start a second outgoing link,
                // so the press turns connect mode off instead.
                if (actionRectangle.Item_Connected)
                {
                    this._toConnetct = false;
                    return;
                }
                this.ConnectTarget = sender;
                // The link origin is a fixed offset from the node's top-left corner on the
                // InkCanvas. For example, a node at (100, 200) gives a start point of (148, 227).
                Point position = new Point(InkCanvas.GetLeft(actionRectangle) + 48.0, InkCanvas.GetTop(actionRectangle) + 27.0);
                this.StartPoint.X = position.X;
                this.StartPoint.Y = position.Y;
                this.Line_Start = new StylusPoint(position.X, position.Y);
                // These fields record that a link from ConnectTarget is in progress, with
                // StartPoint and Line_Start holding its origin.
                this.Is_Connecting = true;
                this.ConnectType = 1;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Stores the double-clicked node as Current_PosItem. Ordinary nodes send 24 position
        /// values to PEC. Special nodes open an InstructPosWindow dialog and write its results back
        /// to the node.
        /// </summary>
        private void NewRect_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ActionRectangle actionRectangle = sender as ActionRectangle;
            this.Current_PosItem = actionRectangle;
            if (!actionRectangle.Is_Special_Item)
            {
                if (actionRectangle._Is_Seted)
                {
                    // When Is_Connected is set, the code uses the PEC.open overload that also
                    // takes iStream and the set flag; otherwise it uses the shorter overload.
                    if (Is_Connected)
                    {
                        // Each of the 24 values sent is the node's Position plus the matching
                        // Proof_Positions entry, so 10 and 5 give 15. Proof_Positions is also
                        // passed on as its own argument.
                        double[] array = new double[24];
                        for (int i = 0; i < 24; i++)
                        {
                            array[i] = actionRectangle.Position[i] + this.Proof_Positions[i];
                        }
                        // PEC is opened and Coverboard made visible only when Mode_Code is 1; in
                        // other modes the double-click does nothing here.
                        if (Mode_Code == 1)
                        {
                            this.PEC.open(this.iStream, array, actionRectangle._Is_Seted, this.Proof_Positions, actionRectangle.Item_Speed, actionRectangle.Item_Delay, actionRectangle.Item_Music_State, actionRectangle.Item_Music_Number);
                            this.Coverboard.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        double[] array2 = new double[24];
                        for (int j = 0; j < 24; j++)
                        {
                            array2[j] = actionRectangle.Position[j] + this.Proof_Positions[j];
                        }
                        if (Mode_Code == 1)
                        {
                            this.PEC.open(array2, this.Proof_Positions, actionRectangle.Item_Speed, actionRectangle.Item_Delay, actionRectangle.Item_Music_State, actionRectangle.Item_Music_Number);
                            this.Coverboard.Visibility = Visibility.Visible;
                        }
                    }
                }
                else if (Is_Connected)
                {
                    // For a node that is not yet set, its Position is not read. Current_Positions
                    // plus Proof_Positions are sent instead, with fixed speed, delay and music
                    // arguments.
                    double[] array3 = new double[24];
                    for (int k = 0; k < 24; k++)
                    {
                        array3[k] = this.Proof_Positions[k] + this.Current_Positions[k];
                    }
                    if (Mode_Code == 1)
                    {
                        this.PEC.open(this.iStream, array3, actionRectangle._Is_Seted, this.Proof_Positions, 30, 0, 3, 63504);
                        this.Coverboard.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    double[] array4 = new double[24];
                    for (int l = 0; l < 24; l++)
                    {
                        array4[l] = this.Proof_Positions[l] + this.Current_Positions[l];
                    }
                    if (Mode_Code == 1)
                    {
                        this.PEC.open(array4, this.Proof_Positions, 30, 0, 3, 63504);
                        this.Coverboard.Visibility = Visibility.Visible;
                    }
                }
            }
            else if (actionRectangle._Is_Seted)
            {
                // Item_Speed holds the dialog number plus 200, so 200 is removed before display
                // and added back on save. A stored 230 shows as 30.
                InstructPosWindow instructPosWindow = new InstructPosWindow(actionRectangle.Item_Speed - 200, this.Mode_Code, actionRectangle.Item_Music_Number, actionRectangle.Item_Music_State, actionRectangle.Item_Delay);
                instructPosWindow.ShowDialog();
                // A canceled dialog leaves all of the node's values unchanged.
                if (!instructPosWindow.Is_Canceled)
                {
                    actionRectangle.Item_Speed = instructPosWindow.Instruct_Pos_Number + 200;
                    actionRectangle.Item_Music_Number = instructPosWindow.Music_Bit;
                    actionRectangle.Item_Music_State = instructPosWindow.Music_State;
                    actionRectangle.Item_Delay = instructPosWindow.Delay;
                }
            }
            else
            {
                InstructPosWindow instructPosWindow2 = new InstructPosWindow(this.Mode_Code);
                instructPosWindow2.ShowDialog();
                if (!instructPosWindow2.Is_Canceled)
                {
                    actionRectangle.Item_Speed = instructPosWindow2.Instruct_Pos_Number + 200;
                    actionRectangle.Item_Music_Number = instructPosWindow2.Music_Bit;
                    actionRectangle.Item_Music_State = instructPosWindow2.Music_State;
                    actionRectangle.Item_Delay = instructPosWindow2.Delay;
                    // A special node becomes set only here, so its next double-click takes the
                    // branch above and the dialog is pre-filled with the saved values.
                    actionRectangle._Is_Seted = true;
                }
            }
            // Clears the _isDown flag that the preview handler set on the press of this
            // double-click, so no press stays recorded after the dialog closes.
            this._isDown = false;
        }

        /// <summary>
        /// Tunneling handler that runs before NewRect_MouseLeftButtonDown and records the drag
        /// state. In connect mode it does nothing, so only the connection code reacts to the press.
        /// </summary>
        private void NewRect_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this._toConnetct)
            {
                return;
            }
            if (this.Is_Multi_Chosed)
            {
                ActionRectangle actionRectangle = sender as ActionRectangle;
                bool flag = false;
                // Checks whether the pressed node is one of the multi-selected items; entries that
                // are not ActionRectangle are skipped.
                foreach (UIElement current in this.Multi_Chose_Collection)
                {
                    ActionRectangle actionRectangle2 = current as ActionRectangle;
                    if (actionRectangle2 != null)
                    {
                        if (current == actionRectangle)
                        {
                            flag = true;
                        }
                    }
                }
                // Pressing a selected node starts a group move (ItemMoveType 3) from the pointer
                // position over WorkSpace. The single-node fields keep their earlier values.
                if (flag)
                {
                    this._isDown = true;
                    this._startPoint = Mouse.GetPosition(this.WorkSpace);
                    this.ItemMoveType = 3;
                    return;
                }
                // Pressing a node outside the selection falls back to a single-node move
                // (ItemMoveType 1), the same as when nothing is multi-selected.
                this._isDown = true;
                this._startPoint = e.GetPosition(this.WorkSpace);
                this.ItemMoveType = 1;
                ActionRectangle actionRectangle3 = sender as ActionRectangle;
                this.MoveTarget = actionRectangle3;
                // The link fields are copied only when set. If the pressed node has no link,
                // _Item_Connected_From and _Item_Connected_To keep the values from an earlier
                // node.
                if (actionRectangle3.Item_be_Connected)
                {
                    this._Item_Connected_From = actionRectangle3._connect_from;
                }
                if (actionRectangle3.Item_Connected)
                {
                    this._Item_Connected_To = actionRectangle3._connect_to;
                }
                if (actionRectangle3._Loop_Connector.Count != 0)
                {
                    if (this.Rectangle_LoopConnector_Collection.Count != 0)
                    {
                        // The old list belongs to the node pressed before. It is replaced, not
                        // cleared, so that node keeps its loop-connector links.
                        this.Rectangle_LoopConnector_Collection = new System.Collections.ObjectModel.Collection<Connector>();
                    }
                    // The field now refers to the node's own collection, so changes made through
                    // it appear in the node's _Loop_Connector. A node with no loop connectors
                    // leaves the previous list in place.
                    this.Rectangle_LoopConnector_Collection = actionRectangle3._Loop_Connector;
                    return;
                }
            }
            else
            {
                // Same single-node setup as in the multi-selection branch, used when no
                // multi-selection is active.
                this._isDown = true;
                this._startPoint = e.GetPosition(this.WorkSpace);
                this.ItemMoveType = 1;
                ActionRectangle actionRectangle3 = sender as ActionRectangle;
                this.MoveTarget = actionRectangle3;
                if (actionRectangle3.Item_be_Connected)
                {
                    this._Item_Connected_From = actionRectangle3._connect_from;
                }
                if (actionRectangle3.Item_Connected)
                {
                    this._Item_Connected_To = actionRectangle3._connect_to;
                }
                if (actionRectangle3._Loop_Connector.Count != 0)
                {
                    if (this.Rectangle_LoopConnector_Collection.Count != 0)
                    {
                        this.Rectangle_LoopConnector_Collection = new System.Collections.ObjectModel.Collection<Connector>();
                    }
                    this.Rectangle_LoopConnector_Collection = actionRectangle3._Loop_Connector;
                }
            }
        }
    }
}
