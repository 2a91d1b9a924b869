/*
 * A reusable WPF control for one flowchart item, built from a compiled XAML layout. Public fields
 * hold the item's number, connection flags, connectors, loop membership, a 25-entry position array
 * and timing and music settings for other code to read and set. The constructors load the layout
 * once through InitializeComponent, during which WPF calls Connect to bind each named XAML element
 * to its field.
 */
namespace WPFPriviRel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;

    public class ActionRectangle : UserControl, IComponentConnector
    {
        public bool Item_be_Connected;
        public bool Item_Connected;
        public int Item_Number = 0;
        public bool Is_Special_Item = false;
        public bool Is_Start_Item = false;
        public FlowChartContent.Connector _connect_from;
        public FlowChartContent.Connector _connect_to;
        /// <summary>
        /// Created empty per instance, so every item starts with its own list of loop connectors.
        /// </summary>
        public Collection<FlowChartContent.Connector> _Loop_Connector = new Collection<FlowChartContent.Connector>();
        public bool _Is_Loop_End;
        public bool _Is_Seted = false;
        /// <summary>
        /// 0x19 gives 25 slots, all 0.0 until assigned.
        /// </summary>
        public double[] Position = new double[0x19];
        public int Item_Speed = 0;
        public int Item_Delay = 0;
        /// <summary>
        /// Starts at -1, unlike the other integer settings here, which start at 0 or a fixed value.
        /// </summary>
        public int Item_Belonged = -1;
        public int Item_Music_State = 3;
        public int Item_Music_Number = 0x404;
        public bool Is_In_Loop = false;
        internal ActionRectangle UserControl;
        internal BeginStoryboard OnMouseEnter1_BeginStoryboard1;
        internal BeginStoryboard OnMouseLeave1_BeginStoryboard;
        internal Grid LayoutRoot;
        internal System.Windows.Shapes.Rectangle BorderRectangle;
        internal System.Windows.Shapes.Rectangle rectangle_Copy;
        internal System.Windows.Shapes.Rectangle rectangle;
        internal TextBlock Text_Content;
        internal System.Windows.Shapes.Path path;
        private bool _contentLoaded;

        /// <summary>
        /// Item_Number keeps its field default of 0 here, and _Is_Loop_End keeps the bool default
        /// false.
        /// </summary>
        public ActionRectangle()
        {
            this.InitializeComponent();
            this.Item_be_Connected = false;
            this.Item_Connected = false;
        }

        /// <summary>
        /// Number is stored as given, with no range check.
        /// </summary>
        public ActionRectangle(int Number)
        {
            this.InitializeComponent();
            this.Item_Number = Number;
            this.Item_be_Connected = false;
            this.Item_Connected = false;
            this._Is_Loop_End = false;
        }

        /// <summary>
        /// The _contentLoaded check makes repeat calls do nothing, so the XAML is parsed and the
        /// fields are bound only once per instance.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri("/WPFPriviRel;component/actionrectangle.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Each connection id matches one named element in the compiled XAML, so the ids and
            // casts must change together with that markup.
            switch (connectionId)
            {
                case 1:
                    this.UserControl = (ActionRectangle) target;
                    return;

                case 2:
                    this.OnMouseEnter1_BeginStoryboard1 = (BeginStoryboard) target;
                    return;

                case 3:
                    this.OnMouseLeave1_BeginStoryboard = (BeginStoryboard) target;
                    return;

                case 4:
                    this.LayoutRoot = (Grid) target;
                    return;

                case 5:
                    this.BorderRectangle = (System.Windows.Shapes.Rectangle) target;
                    return;

                case 6:
                    this.rectangle_Copy = (System.Windows.Shapes.Rectangle) target;
                    return;

                case 7:
                    this.rectangle = (System.Windows.Shapes.Rectangle) target;
                    return;

                case 8:
                    this.Text_Content = (TextBlock) target;
                    return;

                case 9:
                    this.path = (System.Windows.Shapes.Path) target;
                    return;
            }
            // Only an id outside 1–9 reaches this line, and it marks the content as loaded.
            this._contentLoaded = true;
        }
    }
}
