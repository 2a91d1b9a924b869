/*
 * A control that shows a name or number in a label and lets the user rename it in place through a
 * text box. ChangeName swaps the label for the text box. Pressing Return or moving focus away
 * commits the edit with all spaces removed. A name under 25 characters raises NameChangedEvent
 * with the new and previous names before the label updates; a longer one is rejected and Name
 * reverts to the last committed name. Spaces are blocked at the key press and removed on every
 * text change, so pasted text is cleaned too.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WPFPriviRel
{
    public partial class NumberControl : UserControl
    {
        /// <summary>
        /// Last committed name. It stays empty when the control is built from a number alone, and
        /// is restored from OldName when an edit is rejected.
        /// </summary>
        private string Name = "";
        private int Number=0;
        /// <summary>
        /// Reported as the previous name in the next NameChangedEvent, and advanced only after a
        /// successful commit.
        /// </summary>
        private string OldName = "";
        /// <summary>
        /// True while the text box is shown for editing. It keeps ChangeName from restarting an
        /// edit, and the commit handlers act only while it is set.
        /// </summary>
        private bool inChange=false;

        //定义事件
        public event NameChangedEventHandler NameChangedEvent;
        //定义事件参数
        public class NameChangedEventArgs : EventArgs
        {
            public readonly string Name;
            public readonly string OldName;

            public NameChangedEventArgs(string name, string oldname)
            {
                Name = name;
                OldName = oldname;
            }
        }
        //定义一个委托
        public delegate void NameChangedEventHandler(object sender, NameChangedEventArgs e);
        //定义触发事件
        public virtual void OnNameChangedEvent(NameChangedEventArgs e)
        {
           
            if (NameChangedEvent != null)
            {
                NameChangedEvent(this, e);
            }
        }

        /// <summary>
        /// Shows the number in both the text box and the label. Name and OldName stay empty, so the
        /// first rename reports an empty old name.
        /// </summary>
        public NumberControl(int number)
        {
            this.InitializeComponent();
            Number = number;
            NumberTextBlock.Text = Number.ToString();
            this.NumberLabel.Content = Number.ToString();
        }
        public NumberControl(string name,int number)
        {
            this.InitializeComponent();
            Name = name;
            OldName = name;
            Number = number;
            NumberTextBlock.Text = Name;
            this.NumberLabel.Content = Name;
        }

        public int GetNumber()
        {
            return Number;
        }
        public string GetName()
        {
            return Name;
        }

        public void ChangeName()
        {
            if(inChange==false)
            {
                NumberTextBlock.Visibility = Visibility.Visible;
                NumberLabel.Visibility = Visibility.Hidden;
                inChange = true;
            }   
        }

        private void NumberTextBlock_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (inChange)
                {
                    NumberTextBlock.Visibility = Visibility.Hidden;
                    NumberLabel.Visibility = Visibility.Visible;
                    Name = this.NumberTextBlock.Text.Replace(" ", "");
                    inChange = false;
                    // Example: typing "ab c" gives "abc", 3 characters, which is accepted. A
                    // 25-character result fails this check, and Name reverts to OldName while the
                    // label keeps its old content.
                    if (Name.Length < 25)
                    {
                        // Raised before OldName advances, so handlers receive the new name
                        // together with the one it replaces.
                        OnNameChangedEvent(new NameChangedEventArgs(Name, OldName));
                        OldName = Name;
                        this.NumberLabel.Content = this.NumberTextBlock.Text;
                    }
                    else
                    {
                        Name = OldName;
                    }
                }
            }
            else if(e.Key==Key.Space)
            {
                // Marking Space as handled stops the character from reaching the text box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same commit path as Return, so clicking elsewhere also finishes an edit. It does nothing
        /// unless ChangeName started one.
        /// </summary>
        private void NumberTextBlock_LostFocus(object sender, RoutedEventArgs e)
        {
            if (inChange)
            {
                NumberTextBlock.Visibility = Visibility.Hidden;
                NumberLabel.Visibility = Visibility.Visible;
                Name = this.NumberTextBlock.Text.Replace(" ", "");
                inChange = false;
                if (Name.Length < 25)
                {
                    OnNameChangedEvent(new NameChangedEventArgs(Name, OldName));
                    OldName = Name;
                    this.NumberLabel.Content = this.NumberTextBlock.Text;
                }
                else
                {
                    Name = OldName;
                }
                
            }
        }

        private void NumberTextBlock_TextChanged(object sender, TextChangedEventArgs e)
        {
            // When spaces were removed, assigning Text raises TextChanged again. That pass finds
            // none left, so it stops after one extra round.
            string curted = this.NumberTextBlock.Text.Replace(" ", "");
            this.NumberTextBlock.Text = curted;
        }
    }
}
