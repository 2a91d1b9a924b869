/*
 * Carries out the flow chart workspace's context-menu delete and connect commands, plus a
 * mouse-leave hook for items. Deleting an item first detaches it from each neighbour: the
 * neighbour's connector field gets a fresh Connector, its connected flag is cleared, and the
 * link's stroke leaves WorkSpace.Strokes. Only then is the item removed from WorkSpace.Children. A
 * single selection works on Current_PosItem, and a multiple selection drains
 * Multi_Chose_Collection. Start_AR, keyed by Item_Belonged, is updated when start items are
 * deleted or lose their successor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace WPFPriviRel
{
	/// <summary>
	/// FlowChartContent.xaml 的交互逻辑
	/// </summary>
	public partial class FlowChartContent : Window
	{
		/// <summary>
		/// There are two paths: with no multi-selection the item in Current_PosItem is deleted,
		/// otherwise each element of Multi_Chose_Collection is deleted in turn, unlinking
		/// neighbours before the element itself is removed.
		/// </summary>
		private void Menu_DeletePos_Click(object sender, RoutedEventArgs e)
		{
			if (Is_Multi_Chosed == false)
			{
				if (Current_PosItem.Item_be_Connected == true)
				{
					// _connect_from is the incoming link, and its type tells what the predecessor
					// (Parent) is: a loop label for EndNormal_AB, an action rectangle for AB.
					Connector nextto = Current_PosItem._connect_from;
					if (nextto.ConnectionType == ConnectorType.EndNormal_AB)
					{
						LoopItemVerLabView looplab = nextto.Parent as LoopItemVerLabView;
						// Assigning a new Connector instead of null resets the predecessor's
						// outgoing link while keeping the field non-null.
						looplab._connect_to = new Connector();
						looplab.Item_Connected = false;

					}
					if (nextto.ConnectionType == ConnectorType.AB)
					{
						ActionRectangle ar = nextto.Parent as ActionRectangle;
						ar._connect_to = new Connector();
						ar.Item_Connected = false;
						if (ar.Is_Start_Item)
						{
							// A start-item predecessor that now has no successor is stored again
							// in Start_AR under its Item_Belonged key.
							Start_AR[ar.Item_Belonged] = ar;
						}
					}
					// The stroke drawn for the link is removed from the workspace ink too.
					WorkSpace.Strokes.Remove(nextto.ConnectorStroke);
				}
				if (Current_PosItem.Item_Connected == true)
				{
					// _connect_to is the outgoing link; its Child is a loop label for OnlyEnd_Loop
					// and OnlyEnd_Normal, and an action rectangle for AB.
					Connector nextfrom = Current_PosItem._connect_to;
					if (nextfrom.ConnectionType == ConnectorType.OnlyEnd_Loop)
					{
						LoopItemVerLabView looplab = nextfrom.Child as LoopItemVerLabView;
						looplab._connect_from = new Connector();
						looplab.Item_Be_Connected = false;
					}
					else if (nextfrom.ConnectionType == ConnectorType.AB)
					{
						ActionRectangle ar = nextfrom.Child as ActionRectangle;
						ar._connect_from = new Connector();
						ar.Item_be_Connected = false;
					}
					if (nextfrom.ConnectionType == ConnectorType.OnlyEnd_Normal)
					{
						LoopItemVerLabView looplab = nextfrom.Child as LoopItemVerLabView;
						looplab._connect_from = new Connector();
						looplab.Item_Be_Connected = false;
					}
					WorkSpace.Strokes.Remove(nextfrom.ConnectorStroke);
				}
				// A loop end can be the target of several loop labels, so each one in
				// _Loop_Connector loses its loop link, its Loop_Seted flag and its stroke.
				if (Current_PosItem._Is_Loop_End)
				{
					Collection<Connector> curllist = Current_PosItem._Loop_Connector;
					foreach (Connector connector in curllist)
					{
						Connector looptolab = connector;
						LoopItemVerLabView looplab = looptolab.Parent as LoopItemVerLabView;
						looplab._Loop_Connector = new Connector();
						looplab.Loop_Seted = false;
						WorkSpace.Strokes.Remove(looptolab.ConnectorStroke);
					}
				}
				if (Current_PosItem.Is_Start_Item)
				{
					// Deleting a start item drops its group's entry from Start_AR.
					Start_AR.Remove(Current_PosItem.Item_Belonged);
				}
				WorkSpace.Children.Remove(Current_PosItem);
				// Cleared so that later commands do not act on the removed element.
				Current_PosItem = null;
			}
			else
			{
				// Index 0 is taken on every pass and removed at the end of it, so the loop stops
				// once the collection is empty, without changing a collection under a foreach.
				while (Multi_Chose_Collection.Count != 0)
				{
					UIElement element = Multi_Chose_Collection[0];

					// Any element that is not an ActionRectangle is handled as a
					// LoopItemVerLabView.
					ActionRectangle thisrect = element as ActionRectangle;
					if (thisrect != null)
					{
						if (thisrect.Item_be_Connected == true)
						{
							Connector nextto = thisrect._connect_from;
							if (nextto.ConnectionType == ConnectorType.EndNormal_AB)
							{
								LoopItemVerLabView looplab = nextto.Parent as LoopItemVerLabView;
								looplab._connect_to = new Connector();
								looplab.Item_Connected = false;

							}
							if (nextto.ConnectionType == ConnectorType.AB)
							{
								ActionRectangle ar = nextto.Parent as ActionRectangle;
								ar._connect_to = new Connector();
								ar.Item_Connected = false;
								if (ar.Is_Start_Item)
								{
									Start_AR[ar.Item_Belonged] = ar;
								}
							}
							WorkSpace.Strokes.Remove(nextto.ConnectorStroke);
						}
						if (thisrect.Item_Connected == true)
						{
							Connector nextfrom = thisrect._connect_to;
							if (nextfrom.ConnectionType == ConnectorType.OnlyEnd_Normal)
							{
								LoopItemVerLabView looplab = nextfrom.Child as LoopItemVerLabView;
								looplab._connect_from = new Connector();
								looplab.Item_Be_Connected = false;
							}
							if (nextfrom.ConnectionType == ConnectorType.AB)
							{
								ActionRectangle ar = nextfrom.Child as ActionRectangle;
								ar._connect_from = new Connector();
								ar.Item_be_Connected = false;
							}
							WorkSpace.Strokes.Remove(nextfrom.ConnectorStroke);
						}
						if (thisrect._Is_Loop_End)
						{
							Collection<Connector> curllist = thisrect._Loop_Connector;
							foreach (Connector connector in curllist)
							{
								Connector looptolab = connector;
								LoopItemVerLabView looplab = looptolab.Parent as LoopItemVerLabView;
								looplab._Loop_Connector = new Connector();
								looplab.Loop_Seted = false;
								WorkSpace.Strokes.Remove(looptolab.ConnectorStroke);
							}
						}
						if (thisrect.Is_Start_Item)
						{
							Start_AR.Remove(thisrect.Item_Belonged);
						}
						WorkSpace.Children.Remove(thisrect);
					}
					else
					{
						// For a loop label, the incoming Parent is a loop label for OnlyEnd_Loop
						// and a rectangle for OnlyEnd_Normal; the outgoing Child is a loop label
						// for OnlyEnd_Loop and a rectangle for EndNormal_AB.
						LoopItemVerLabView thisloop = element as LoopItemVerLabView;
						if (thisloop.Item_Be_Connected == true)
						{

							Connector nextto = thisloop._connect_from;
							if (nextto.ConnectionType == ConnectorType.OnlyEnd_Loop)
							{
								LoopItemVerLabView looplab = nextto.Parent as LoopItemVerLabView;
								looplab._connect_to = new Connector();
								looplab.Item_Connected = false;

							}
							if (nextto.ConnectionType == ConnectorType.OnlyEnd_Normal)
							{
								ActionRectangle ar = nextto.Parent as ActionRectangle;
								ar._connect_to = new Connector();
								ar.Item_Connected = false;
								if (ar.Is_Start_Item)
								{
									Start_AR[ar.Item_Belonged] = ar;
								}
							}
							WorkSpace.Strokes.Remove(nextto.ConnectorStroke);
						}
						if (thisloop.Item_Connected == true)
						{

							Connector nextfrom = thisloop._connect_to;
							if (nextfrom.ConnectionType == ConnectorType.OnlyEnd_Loop)
							{
								LoopItemVerLabView looplab = nextfrom.Child as LoopItemVerLabView;
								looplab._connect_from = new Connector();
								looplab.Item_Be_Connected = false;
							}
							if (nextfrom.ConnectionType == ConnectorType.EndNormal_AB)
							{
								ActionRectangle ar = nextfrom.Child as ActionRectangle;
								ar._connect_from = new Connector();
								ar.Item_be_Connected = false;
							}

							WorkSpace.Strokes.Remove(nextfrom.ConnectorStroke);

						}
						// Loop labels skip the loop-end and Start_AR steps that rectangles go
						// through.
						WorkSpace.Children.Remove(thisloop);
					}
					Multi_Chose_Collection.RemoveAt(0);
				}
				// After the drain, both selection flags are reset.
				Is_Multi_Chosed = false;
				Is_Multi_Chosen = false;
				// The item is found by position, so it depends on the order of items in
				// WorkSpace.ContextMenu.
				MenuItem Menu_Connect_Remove = WorkSpace.ContextMenu.Items[6] as MenuItem;
				Menu_Connect_Remove.IsEnabled = false;
			}
		}

		/// <summary>
		/// Only sets _toConnetct when a single item is chosen; with a multi-selection the click
		/// does nothing.
		/// </summary>
		private void Menu_ConnetPos_Click(object sender, RoutedEventArgs e)
		{
			if (Is_Multi_Chosed == false)
			{
				_toConnetct = true;
			}
		}
		/// <summary>
		/// Clears _isOverItem when the pointer leaves the sender.
		/// </summary>
		private void NewRect_MouseLeave(object sender, MouseEventArgs e)
		{
			if (_isOverItem == true)
			{
				this._isOverItem = false;
			}
		}
	}
}
