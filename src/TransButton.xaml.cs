/*
 * A two-image toggle control. The jeep and robot images each act as a button. A click on the image
 * whose state is not already active plays its storyboard, flips mState and notifies subscribers
 * through ClickEvent with the new state. ChangeImage sets the same state from outside without
 * raising the event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WPFPriviRel
{
    public partial class TransButton : UserControl
    {
        /// <summary>
        /// Holds 1 or 2. Each click handler acts only when the state differs from the one it would
        /// set, so a repeated click on the same image does nothing.
        /// </summary>
        int mState=1;        //结构状态
   
        #region 监听事件
        public class ClickEventArgs : EventArgs
        {

            /// <summary>
            /// Carries the state just set: 2 after a jeep click and 1 after a robot click.
            /// </summary>
            public readonly int Type;//用来判断改变状态的是哪个按钮

            public ClickEventArgs( int type)
            {
                Type = type;
            }
        }
        public delegate void ClickEventHandler(object sender, ClickEventArgs e);

            ClickEventHandler clickHandler;//实例化委托
            /// <summary>
            /// The custom accessors update the backing delegate without a lock. Each pass combines
            /// or removes against a snapshot, and CompareExchange stores the result only if the
            /// field still holds that snapshot. Otherwise the loop retries with the newer value, so
            /// a concurrent subscribe or unsubscribe is not lost.
            /// </summary>
            public event ClickEventHandler ClickEvent
            {
                add
                {
                    ClickEventHandler dict;
                    ClickEventHandler temp = clickHandler;
                    do
                    {
                        dict = temp;
                        ClickEventHandler test = (ClickEventHandler)Delegate.Combine(dict, value);
                        temp = System.Threading.Interlocked.CompareExchange(ref clickHandler, test, dict);
                    } while (temp != dict);
                }
                remove
                {
                    ClickEventHandler dict;
                    ClickEventHandler temp = clickHandler;
                    do
                    {
                        dict = temp;
                        ClickEventHandler test = (ClickEventHandler)Delegate.Remove(dict, value);
                        temp = System.Threading.Interlocked.CompareExchange(ref clickHandler, test, dict);
                    } while (temp != dict);
                }
            }
            #endregion
        
        public TransButton()
        {
            this.InitializeComponent();
        }
       
        //由外部引发的，在连接完串口之后进行切换状态的函数
        public void ChangeImage(bool form)
        {
            // True shows the robot image and sets state 2; false shows the jeep and sets state 1.
            // No event is raised, so subscribers are not told about this change.
            if (form)
            {
                Image_Robot.Visibility = Visibility.Visible;
                Image_Jeep.Visibility = Visibility.Hidden;
                mState = 2;
            }
            else
            {
                Image_Jeep.Visibility = Visibility.Visible;
                Image_Robot.Visibility = Visibility.Hidden;
                mState = 1;
            }
        }

        //点击后通过委托通知上次结构切面界面，用于关闭上次界面
        private void Image_Jeep_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (mState != 2)                               //判断是否点了之后有反应
            {
                mState = 2;
                // The storyboard is looked up by key in the control's resources; FindResource
                // throws if the key cannot be found.
                Storyboard temp = (Storyboard)FindResource("Jeep_Click");
                temp.Begin();
                if (clickHandler != null)
                {
                    // With the state now 2, subscribers receive Type 2.
                    ClickEventArgs e1 = new ClickEventArgs(mState);
                    clickHandler(this, e1);
                }
            }

        }

        private void Image_Robot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Mirrors the jeep handler: it acts only when the state is not already 1, then plays
            // Robot_Click and reports Type 1.
            if (mState != 1)
            {
                mState = 1;
                Storyboard temp = (Storyboard)FindResource("Robot_Click");
                temp.Begin();
                if (clickHandler != null)
                {
                    ClickEventArgs e1 = new ClickEventArgs(mState);
                    clickHandler(this, e1);
                }
            }

        }
    }
}
