/*
 * Builds the control's whole visual tree in code: a 3D viewport with two lights and a flat set of
 * model parts on the left, and on the right a panel of 24 joint rows, speed and delay settings,
 * music options and two button groups. Every part gets its own material, and each movable part
 * also gets a matrix. Each row, slider, text box, radio button and button is wired to the class's
 * handlers. InitializeComponent must run before any of these fields is used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;

namespace WPFPriviRel
{
    public partial class PositionEditControl : System.Windows.Controls.UserControl
    {
        #region 3D view

        /// <summary>
        /// Set to this at the start of InitializeComponent, so it refers to the control itself.
        /// </summary>
        internal PositionEditControl UserControl;
        internal Grid LayoutRoot;
        internal Viewport3D ModelView;
        internal PerspectiveCamera camera;
        internal ModelVisual3D World;
        internal ModelVisual3D AmbientLightContainer;
        internal AmbientLight AmbientLight;
        internal ModelVisual3D DirectionalLightContainer;
        internal DirectionalLight DirectionalLight;
        internal ModelVisual3D RootGeometryContainer;

        /// <summary>
        /// Each movable part has a visual and a matrix field with the same stem. The matrix is that
        /// visual's Transform, so setting its Matrix moves that one part and no other.
        /// </summary>
        internal ModelVisual3D head00, head01, head02, head03;
        internal MatrixTransform3D head00_Matrix, head01_Matrix, head02_Matrix, head03_Matrix;
        internal ModelVisual3D ankell00, ankell01, ankelr00, ankelr01;
        internal MatrixTransform3D ankell00_Matrix, ankell01_Matrix, ankelr00_Matrix, ankelr01_Matrix;
        internal ModelVisual3D arml00, arml01, arml02, arml03, arml04, arml05, arml06, arml07, arml08, arml09;
        internal MatrixTransform3D arml00_Matrix, arml01_Matrix, arml02_Matrix, arml03_Matrix, arml04_Matrix,
            arml05_Matrix, arml06_Matrix, arml07_Matrix, arml08_Matrix, arml09_Matrix;
        internal ModelVisual3D armr00, armr01, armr02, armr03, armr04, armr05, armr06, armr07, armr08, armr09;
        internal MatrixTransform3D armr00_Matrix, armr01_Matrix, armr02_Matrix, armr03_Matrix, armr04_Matrix,
            armr05_Matrix, armr06_Matrix, armr07_Matrix, armr08_Matrix, armr09_Matrix;
        /// <summary>
        /// The back and body parts have no matrix fields: they are built through the one-argument
        /// CreatePart, get no transform and stay where their mesh puts them.
        /// </summary>
        internal ModelVisual3D back00, back01, back02, back03, back04, back05;
        internal ModelVisual3D body00, body01, body02, body03, body04;
        internal ModelVisual3D bottoml00, bottoml01, bottomr00, bottomr01;
        internal MatrixTransform3D bottoml00_Matrix, bottoml01_Matrix, bottomr00_Matrix, bottomr01_Matrix;
        internal ModelVisual3D chest00, chest01, chest02, chestl03, chestl04, chestl05, chestr03, chestr04, chestr05;
        internal MatrixTransform3D chest00_Matrix, chest01_Matrix, chest02_Matrix, chestl03_Matrix, chestl04_Matrix,
            chestl05_Matrix, chestr03_Matrix, chestr04_Matrix, chestr05_Matrix;
        internal ModelVisual3D elbowl00, elbowl01, elbowl02, elbowl03;
        internal MatrixTransform3D elbowl00_Matrix, elbowl01_Matrix, elbowl02_Matrix, elbowl03_Matrix;
        internal ModelVisual3D footl00, footl01, footl02, footl03, footl04;
        internal MatrixTransform3D footl00_Matrix, footl01_Matrix, footl02_Matrix, footl03_Matrix, footl04_Matrix;
        internal ModelVisual3D footr00, footr01, footr02, footr03, footr04;
        internal MatrixTransform3D footr00_Matrix, footr01_Matrix, footr02_Matrix, footr03_Matrix, footr04_Matrix;
        internal ModelVisual3D handl00, handl01, handl02, handl03;
        internal MatrixTransform3D handl00_Matrix, handl01_Matrix, handl02_Matrix, handl03_Matrix;
        internal ModelVisual3D kneel00, kneer00;
        internal MatrixTransform3D kneel00_Matrix, kneer00_Matrix;
        internal ModelVisual3D legl00, legl01, legl02, legl03, legl04;
        internal MatrixTransform3D legl00_Matrix, legl01_Matrix, legl02_Matrix, legl03_Matrix, legl04_Matrix;
        internal ModelVisual3D legr00, legr01, legr02, legr03, legr04;
        internal MatrixTransform3D legr00_Matrix, legr01_Matrix, legr02_Matrix, legr03_Matrix, legr04_Matrix;
        internal ModelVisual3D shoulderl00, shoulderl01, shoulderl02, shoulderl03, shoulderl04;
        internal MatrixTransform3D shoulderl00_Matrix, shoulderl01_Matrix, shoulderl02_Matrix, shoulderl03_Matrix, shoulderl04_Matrix;
        internal ModelVisual3D shoulderr00, shoulderr01, shoulderr02, shoulderr03, shoulderr04;
        internal MatrixTransform3D shoulderr00_Matrix, shoulderr01_Matrix, shoulderr02_Matrix, shoulderr03_Matrix, shoulderr04_Matrix;
        internal ModelVisual3D thighl00, thighl01, thighr00, thighr01;
        internal MatrixTransform3D thighl00_Matrix, thighl01_Matrix, thighr00_Matrix, thighr01_Matrix;
        internal ModelVisual3D tirel00, tirel01, tirer00, tirer01;
        internal MatrixTransform3D tirel00_Matrix, tirel01_Matrix, tirer00_Matrix, tirer01_Matrix;
        internal ModelVisual3D elbowr00, elbowr01, elbowr02, elbowr03;
        internal MatrixTransform3D elbowr00_Matrix, elbowr01_Matrix, elbowr02_Matrix, elbowr03_Matrix;
        internal ModelVisual3D handr00, handr01, handr02, handr03;
        internal MatrixTransform3D handr00_Matrix, handr01_Matrix, handr02_Matrix, handr03_Matrix;

        /// <summary>
        /// There are 108 models, numbered in creation order, not by part name: shoulderl04 and
        /// shoulderr04 get 90 and 91 after the four shoulderr parts. Find a part's model through
        /// its CreatePart call, not by counting.
        /// </summary>
        internal GeometryModel3D DefaultMaterial, DefaultMaterial1, DefaultMaterial2, DefaultMaterial3, DefaultMaterial4,
            DefaultMaterial5, DefaultMaterial6, DefaultMaterial7, DefaultMaterial8, DefaultMaterial9,
            DefaultMaterial10, DefaultMaterial11, DefaultMaterial12, DefaultMaterial13, DefaultMaterial14,
            DefaultMaterial15, DefaultMaterial16, DefaultMaterial17, DefaultMaterial18, DefaultMaterial19,
            DefaultMaterial20, DefaultMaterial21, DefaultMaterial22, DefaultMaterial23, DefaultMaterial24,
            DefaultMaterial25, DefaultMaterial26, DefaultMaterial27, DefaultMaterial28, DefaultMaterial29,
            DefaultMaterial30, DefaultMaterial31, DefaultMaterial32, DefaultMaterial33, DefaultMaterial34,
            DefaultMaterial35, DefaultMaterial36, DefaultMaterial37, DefaultMaterial38, DefaultMaterial39,
            DefaultMaterial40, DefaultMaterial41, DefaultMaterial42, DefaultMaterial43, DefaultMaterial44,
            DefaultMaterial45, DefaultMaterial46, DefaultMaterial47, DefaultMaterial48, DefaultMaterial49,
            DefaultMaterial50, DefaultMaterial51, DefaultMaterial52, DefaultMaterial53, DefaultMaterial54,
            DefaultMaterial55, DefaultMaterial56, DefaultMaterial57, DefaultMaterial58, DefaultMaterial59,
            DefaultMaterial60, DefaultMaterial61, DefaultMaterial62, DefaultMaterial63, DefaultMaterial64,
            DefaultMaterial65, DefaultMaterial66, DefaultMaterial67, DefaultMaterial68, DefaultMaterial69,
            DefaultMaterial70, DefaultMaterial71, DefaultMaterial72, DefaultMaterial73, DefaultMaterial74,
            DefaultMaterial75, DefaultMaterial76, DefaultMaterial77, DefaultMaterial78, DefaultMaterial79,
            DefaultMaterial80, DefaultMaterial81, DefaultMaterial82, DefaultMaterial83, DefaultMaterial84,
            DefaultMaterial85, DefaultMaterial86, DefaultMaterial87, DefaultMaterial88, DefaultMaterial89,
            DefaultMaterial90, DefaultMaterial91, DefaultMaterial92, DefaultMaterial93, DefaultMaterial94,
            DefaultMaterial95, DefaultMaterial96, DefaultMaterial97, DefaultMaterial98, DefaultMaterial99,
            DefaultMaterial100, DefaultMaterial101, DefaultMaterial102, DefaultMaterial103, DefaultMaterial104,
            DefaultMaterial105, DefaultMaterial106, DefaultMaterial107;

        #endregion

        #region 控制面板

        internal TextBlock TitleText;

        /// <summary>
        /// Their text is overwritten after construction with 关节1 to 关节24, so these field names do
        /// not match what the rows show.
        /// </summary>
        internal TextBlock LeftThigh_TextBlock, LeftLeg_TextBlock, LeftAnkel_TextBlock;
        internal TextBlock RightThigh_TextBlock, RightLeg_TextBlock, RightAnkel_TextBlock;
        internal TextBlock LeftShoulder_TextBlock, RightShoulder_TextBlock;
        internal TextBlock LeftBottom_TextBlock, LeftFoot_TextBlock, RightBottom_TextBlock, RightFoot_TextBlock;
        internal TextBlock LeftUpperArm_TextBlock, LeftHand_TextBlock, RightUpperArm_TextBlock, RightHand_TextBlock;
        internal TextBlock Head_TextBlock;
        internal TextBlock Extra_Adaptor17, Extra_Adaptor18, Extra_Adaptor19, Extra_Adaptor20,
            Extra_Adaptor21, Extra_Adaptor22, Extra_Adaptor23;

        /// <summary>
        /// There are 24 joint sliders in row order. The slider in row i pairs with Lock{i}, that
        /// row's number label and that row's label.
        /// </summary>
        internal ScrollBar LeftThighSlider, LeftLegSlider, LeftAnkleSlider;
        internal ScrollBar RightThighSlider, RightLegSlider, RightAnkleSlider;
        internal ScrollBar LeftArmSlider, RightArmSlider;
        internal ScrollBar LeftBottomSlider, LeftFootSlider, RightBottomSlider, RightFootSlider;
        internal ScrollBar BackArmLeftSlider, LeftHandSlider, BackArmRightSlider, RightHandSlider;
        internal ScrollBar HeadSlider;
        internal ScrollBar Extra_Adaptor_Slider17, Extra_Adaptor_Slider18, Extra_Adaptor_Slider19, Extra_Adaptor_Slider20,
            Extra_Adaptor_Slider21, Extra_Adaptor_Slider22, Extra_Adaptor_Slider23;

        internal TextBlock Num_Label_LeftThigh, Num_Label_LeftLeg, Num_Label_LeftAnkel;
        internal TextBlock Num_Label_RightThigh, Num_Label_RightLeg, Num_Label_RightAnkel;
        internal TextBlock Num_Label_LeftShoulder, Num_Label_RightShoulder;
        internal TextBlock Num_Label_LeftButtom, Num_Label_LeftFoot, Num_Label_RightButtom, Num_Label_RightFoot;
        internal TextBlock Num_Label_LeftUpperArm, Num_Label_LeftHand, Num_Label_RightUpperArm, Num_Label_RightHand;
        internal TextBlock Num_Label_Head;
        internal TextBlock Num_Label_Extra_Adaptor17, Num_Label_Extra_Adaptor18, Num_Label_Extra_Adaptor19, Num_Label_Extra_Adaptor20,
            Num_Label_Extra_Adaptor21, Num_Label_Extra_Adaptor22, Num_Label_Extra_Adaptor23;

        /// <summary>
        /// Index i here is the index that LockChecked reads back from the button's name, from 0 to
        /// 23.
        /// </summary>
        internal ToggleButton Lock0, Lock1, Lock2, Lock3, Lock4, Lock5, Lock6, Lock7, Lock8, Lock9, Lock10, Lock11,
            Lock12, Lock13, Lock14, Lock15, Lock16, Lock17, Lock18, Lock19, Lock20, Lock21, Lock22, Lock23;

        /// <summary>
        /// Only rows 18 to 20 keep their panel in a field; the other rows are reachable only
        /// through the control panel's children.
        /// </summary>
        internal StackPanel StackControl18, StackControl19, StackControl20;

        internal StackPanel SpeedPanel;
        internal TextBlock Speed_TextBlock;
        internal ScrollBar SpeedSlider;
        internal TextBox SpeedTextBox;

        internal StackPanel DelayPanel;
        internal TextBlock Delay_TextBlock;
        internal ScrollBar TimeSlider;
        internal TextBox TimeTextBox;

        internal Grid MusicGrid;
        internal TextBox Music_Select_Text_Box_L;
        internal TextBox Music_Select_Text_Box_H;
        internal RadioButton Stop_RadioButton;
        internal RadioButton Music_RadioButton_L;
        internal RadioButton Continue_RadioButton;
        internal TextBlock Speed_TextBlock_Copy, Speed_TextBlock_Copy1, Speed_TextBlock_Copy2;

        /// <summary>
        /// The edit-mode cancel and confirm buttons are locals; only Default_Pos_Button is kept in
        /// a field.
        /// </summary>
        internal Grid EditButtonsGrid;
        internal Button Default_Pos_Button;

        internal Grid FreeButtonsGrid;
        internal Button ConfirmButton;
        internal Button ReadPositionButton;
        internal Button CancelButton;

        /// <summary>
        /// It is added last to LayoutRoot, in the same cell as the view and the panel, so it is
        /// drawn above both.
        /// </summary>
        internal TransButton Trans;

        #endregion

        /// <summary>
        /// The order of steps matters here. RootGeometryContainer must exist before any CreatePart
        /// call, because each part adds itself to it. The lock loop must follow all 24
        /// CreateJointRow calls, because it reaches each label through the button's parent row.
        /// LayoutRoot holds viewGrid, the control panel and Trans in one cell, each later one drawn
        /// on top. Its MouseWheel handler sees wheel input from all of them as the event bubbles
        /// up. A second call would build a new tree and rebind every field.
        /// </summary>
        public void InitializeComponent()
        {
            UserControl = this;

            LayoutRoot = new Grid();
            LayoutRoot.MouseWheel += ModelView_MouseWheel;
            Content = LayoutRoot;

            #region 3D view

            Grid viewGrid = new Grid();
            viewGrid.MouseRightButtonUp += Grid_MouseRightButtonUpHandler;
            viewGrid.MouseMove += Gird_MouseMoveEventHandler;
            LayoutRoot.Children.Add(viewGrid);

            ModelView = new Viewport3D();
            ModelView.MouseLeftButtonDown += Viewport_MouseLeftButtonDown_handler;
            ModelView.MouseRightButtonDown += Viewport_MouseRightButtonDown_handler;
            ModelView.MouseRightButtonUp += Viewport_MouseRightButtonUp_handler;
            viewGrid.Children.Add(ModelView);

            camera = new PerspectiveCamera();
            ModelView.Camera = camera;

            World = new ModelVisual3D();
            ModelView.Children.Add(World);

            AmbientLight = new AmbientLight();
            AmbientLightContainer = new ModelVisual3D { Content = AmbientLight };
            World.Children.Add(AmbientLightContainer);

            DirectionalLight = new DirectionalLight();
            DirectionalLightContainer = new ModelVisual3D { Content = DirectionalLight };
            World.Children.Add(DirectionalLightContainer);

            RootGeometryContainer = new ModelVisual3D();
            World.Children.Add(RootGeometryContainer);

            head00 = CreatePart(out head00_Matrix, out DefaultMaterial);
            head01 = CreatePart(out head01_Matrix, out DefaultMaterial1);
            head02 = CreatePart(out head02_Matrix, out DefaultMaterial2);
            head03 = CreatePart(out head03_Matrix, out DefaultMaterial3);
            ankell00 = CreatePart(out ankell00_Matrix, out DefaultMaterial4);
            ankell01 = CreatePart(out ankell01_Matrix, out DefaultMaterial5);
            ankelr00 = CreatePart(out ankelr00_Matrix, out DefaultMaterial6);
            ankelr01 = CreatePart(out ankelr01_Matrix, out DefaultMaterial7);
            arml00 = CreatePart(out arml00_Matrix, out DefaultMaterial8);
            arml01 = CreatePart(out arml01_Matrix, out DefaultMaterial9);
            arml02 = CreatePart(out arml02_Matrix, out DefaultMaterial10);
            arml03 = CreatePart(out arml03_Matrix, out DefaultMaterial11);
            arml04 = CreatePart(out arml04_Matrix, out DefaultMaterial12);
            arml05 = CreatePart(out arml05_Matrix, out DefaultMaterial13);
            arml06 = CreatePart(out arml06_Matrix, out DefaultMaterial14);
            arml07 = CreatePart(out arml07_Matrix, out DefaultMaterial15);
            arml08 = CreatePart(out arml08_Matrix, out DefaultMaterial16);
            arml09 = CreatePart(out arml09_Matrix, out DefaultMaterial17);
            armr00 = CreatePart(out armr00_Matrix, out DefaultMaterial18);
            armr01 = CreatePart(out armr01_Matrix, out DefaultMaterial19);
            armr02 = CreatePart(out armr02_Matrix, out DefaultMaterial20);
            armr03 = CreatePart(out armr03_Matrix, out DefaultMaterial21);
            armr04 = CreatePart(out armr04_Matrix, out DefaultMaterial22);
            armr05 = CreatePart(out armr05_Matrix, out DefaultMaterial23);
            armr06 = CreatePart(out armr06_Matrix, out DefaultMaterial24);
            armr07 = CreatePart(out armr07_Matrix, out DefaultMaterial25);
            armr08 = CreatePart(out armr08_Matrix, out DefaultMaterial26);
            armr09 = CreatePart(out armr09_Matrix, out DefaultMaterial27);
            back00 = CreatePart(out DefaultMaterial28);
            back01 = CreatePart(out DefaultMaterial29);
            back02 = CreatePart(out DefaultMaterial30);
            back03 = CreatePart(out DefaultMaterial31);
            back04 = CreatePart(out DefaultMaterial32);
            back05 = CreatePart(out DefaultMaterial33);
            body00 = CreatePart(out DefaultMaterial34);
            body01 = CreatePart(out DefaultMaterial35);
            body02 = CreatePart(out DefaultMaterial36);
            body03 = CreatePart(out DefaultMaterial37);
            body04 = CreatePart(out DefaultMaterial38);
            bottoml00 = CreatePart(out bottoml00_Matrix, out DefaultMaterial39);
            bottoml01 = CreatePart(out bottoml01_Matrix, out DefaultMaterial40);
            bottomr00 = CreatePart(out bottomr00_Matrix, out DefaultMaterial41);
            bottomr01 = CreatePart(out bottomr01_Matrix, out DefaultMaterial42);
            chest00 = CreatePart(out chest00_Matrix, out DefaultMaterial43);
            chest01 = CreatePart(out chest01_Matrix, out DefaultMaterial44);
            chest02 = CreatePart(out chest02_Matrix, out DefaultMaterial45);
            chestl03 = CreatePart(out chestl03_Matrix, out DefaultMaterial46);
            chestl04 = CreatePart(out chestl04_Matrix, out DefaultMaterial47);
            chestl05 = CreatePart(out chestl05_Matrix, out DefaultMaterial48);
            chestr03 = CreatePart(out chestr03_Matrix, out DefaultMaterial49);
            chestr04 = CreatePart(out chestr04_Matrix, out DefaultMaterial50);
            chestr05 = CreatePart(out chestr05_Matrix, out DefaultMaterial51);
            elbowl00 = CreatePart(out elbowl00_Matrix, out DefaultMaterial52);
            elbowl01 = CreatePart(out elbowl01_Matrix, out DefaultMaterial53);
            elbowl02 = CreatePart(out elbowl02_Matrix, out DefaultMaterial54);
            elbowl03 = CreatePart(out elbowl03_Matrix, out DefaultMaterial55);
            footl00 = CreatePart(out footl00_Matrix, out DefaultMaterial56);
            footl01 = CreatePart(out footl01_Matrix, out DefaultMaterial57);
            footl02 = CreatePart(out footl02_Matrix, out DefaultMaterial58);
            footl03 = CreatePart(out footl03_Matrix, out DefaultMaterial59);
            footl04 = CreatePart(out footl04_Matrix, out DefaultMaterial60);
            footr00 = CreatePart(out footr00_Matrix, out DefaultMaterial61);
            footr01 = CreatePart(out footr01_Matrix, out DefaultMaterial62);
            footr02 = CreatePart(out footr02_Matrix, out DefaultMaterial63);
            footr03 = CreatePart(out footr03_Matrix, out DefaultMaterial64);
            footr04 = CreatePart(out footr04_Matrix, out DefaultMaterial65);
            handl00 = CreatePart(out handl00_Matrix, out DefaultMaterial66);
            handl01 = CreatePart(out handl01_Matrix, out DefaultMaterial67);
            handl02 = CreatePart(out handl02_Matrix, out DefaultMaterial68);
            handl03 = CreatePart(out handl03_Matrix, out DefaultMaterial69);
            kneel00 = CreatePart(out kneel00_Matrix, out DefaultMaterial70);
            kneer00 = CreatePart(out kneer00_Matrix, out DefaultMaterial71);
            legl00 = CreatePart(out legl00_Matrix, out DefaultMaterial72);
            legl01 = CreatePart(out legl01_Matrix, out DefaultMaterial73);
            legl02 = CreatePart(out legl02_Matrix, out DefaultMaterial74);
            legl03 = CreatePart(out legl03_Matrix, out DefaultMaterial75);
            legl04 = CreatePart(out legl04_Matrix, out DefaultMaterial76);
            legr00 = CreatePart(out legr00_Matrix, out DefaultMaterial77);
            legr01 = CreatePart(out legr01_Matrix, out DefaultMaterial78);
            legr02 = CreatePart(out legr02_Matrix, out DefaultMaterial79);
            legr03 = CreatePart(out legr03_Matrix, out DefaultMaterial80);
            legr04 = CreatePart(out legr04_Matrix, out DefaultMaterial81);
            shoulderl00 = CreatePart(out shoulderl00_Matrix, out DefaultMaterial82);
            shoulderl01 = CreatePart(out shoulderl01_Matrix, out DefaultMaterial83);
            shoulderl02 = CreatePart(out shoulderl02_Matrix, out DefaultMaterial84);
            shoulderl03 = CreatePart(out shoulderl03_Matrix, out DefaultMaterial85);
            shoulderr00 = CreatePart(out shoulderr00_Matrix, out DefaultMaterial86);
            shoulderr01 = CreatePart(out shoulderr01_Matrix, out DefaultMaterial87);
            shoulderr02 = CreatePart(out shoulderr02_Matrix, out DefaultMaterial88);
            shoulderr03 = CreatePart(out shoulderr03_Matrix, out DefaultMaterial89);
            shoulderl04 = CreatePart(out shoulderl04_Matrix, out DefaultMaterial90);
            shoulderr04 = CreatePart(out shoulderr04_Matrix, out DefaultMaterial91);
            thighl00 = CreatePart(out thighl00_Matrix, out DefaultMaterial92);
            thighl01 = CreatePart(out thighl01_Matrix, out DefaultMaterial93);
            thighr00 = CreatePart(out thighr00_Matrix, out DefaultMaterial94);
            thighr01 = CreatePart(out thighr01_Matrix, out DefaultMaterial95);
            tirel00 = CreatePart(out tirel00_Matrix, out DefaultMaterial96);
            tirel01 = CreatePart(out tirel01_Matrix, out DefaultMaterial97);
            tirer00 = CreatePart(out tirer00_Matrix, out DefaultMaterial98);
            tirer01 = CreatePart(out tirer01_Matrix, out DefaultMaterial99);
            elbowr00 = CreatePart(out elbowr00_Matrix, out DefaultMaterial100);
            elbowr01 = CreatePart(out elbowr01_Matrix, out DefaultMaterial101);
            elbowr02 = CreatePart(out elbowr02_Matrix, out DefaultMaterial102);
            elbowr03 = CreatePart(out elbowr03_Matrix, out DefaultMaterial103);
            handr00 = CreatePart(out handr00_Matrix, out DefaultMaterial104);
            handr01 = CreatePart(out handr01_Matrix, out DefaultMaterial105);
            handr02 = CreatePart(out handr02_Matrix, out DefaultMaterial106);
            handr03 = CreatePart(out handr03_Matrix, out DefaultMaterial107);

            #endregion

            #region 控制面板

            StackPanel controlPanel = new StackPanel { HorizontalAlignment = HorizontalAlignment.Right };
            LayoutRoot.Children.Add(controlPanel);

            TitleText = new TextBlock();
            controlPanel.Children.Add(TitleText);

            controlPanel.Children.Add(CreateJointRow(out LeftThigh_TextBlock, LeftThigh_TextBlock_MouseLeftButtonDown,
                out LeftThighSlider, LeftThighRoatated, out Num_Label_LeftThigh, out Lock0));
            controlPanel.Children.Add(CreateJointRow(out LeftLeg_TextBlock, LeftLeg_TextBlock_MouseLeftButtonDown,
                out LeftLegSlider, LeftLegRoatated, out Num_Label_LeftLeg, out Lock1));
            controlPanel.Children.Add(CreateJointRow(out LeftAnkel_TextBlock, LeftAnkel_TextBlock_MouseLeftButtonDown,
                out LeftAnkleSlider, LeftAnkleRoatated, out Num_Label_LeftAnkel, out Lock2));
            controlPanel.Children.Add(CreateJointRow(out RightThigh_TextBlock, RightThigh_TextBlock_MouseLeftButtonDown,
                out RightThighSlider, RightThighRoatated, out Num_Label_RightThigh, out Lock3));
            controlPanel.Children.Add(CreateJointRow(out RightLeg_TextBlock, RightLeg_TextBlock_MouseLeftButtonDown,
                out RightLegSlider, RightLegRoatated, out Num_Label_RightLeg, out Lock4));
            controlPanel.Children.Add(CreateJointRow(out RightAnkel_TextBlock, RightAnkel_TextBlock_MouseLeftButtonDown,
                out RightAnkleSlider, RightAnkleRoatated, out Num_Label_RightAnkel, out Lock5));
            controlPanel.Children.Add(CreateJointRow(out LeftShoulder_TextBlock, LeftShoulder_TextBlock_MouseLeftButtonDown,
                out LeftArmSlider, LeftArmRotated, out Num_Label_LeftShoulder, out Lock6));
            controlPanel.Children.Add(CreateJointRow(out RightShoulder_TextBlock, RightShoulder_TextBlock_MouseLeftButtonDown,
                out RightArmSlider, RightArmRotated, out Num_Label_RightShoulder, out Lock7));
            controlPanel.Children.Add(CreateJointRow(out LeftBottom_TextBlock, LeftBottom_TextBlock_MouseLeftButtonDown,
                out LeftBottomSlider, LeftBottomRoatated, out Num_Label_LeftButtom, out Lock8));
            controlPanel.Children.Add(CreateJointRow(out LeftFoot_TextBlock, LeftFoot_TextBlock_MouseLeftButtonDown,
                out LeftFootSlider, LeftFootRoatated, out Num_Label_LeftFoot, out Lock9));
            controlPanel.Children.Add(CreateJointRow(out RightBottom_TextBlock, RightBottom_TextBlock_MouseLeftButtonDown,
                out RightBottomSlider, RightBottomRoatated, out Num_Label_RightButtom, out Lock10));
            controlPanel.Children.Add(CreateJointRow(out RightFoot_TextBlock, RightFoot_TextBlock_MouseLeftButtonDown,
                out RightFootSlider, RightFootRoatated, out Num_Label_RightFoot, out Lock11));
            controlPanel.Children.Add(CreateJointRow(out LeftUpperArm_TextBlock, LeftUpperArm_TextBlock_MouseLeftButtonDown,
                out BackArmLeftSlider, LeftBackArmRoatated, out Num_Label_LeftUpperArm, out Lock12));
            controlPanel.Children.Add(CreateJointRow(out LeftHand_TextBlock, LeftHand_TextBlock_MouseLeftButtonDown,
                out LeftHandSlider, LeftHandRoatated, out Num_Label_LeftHand, out Lock13));
            controlPanel.Children.Add(CreateJointRow(out RightUpperArm_TextBlock, RightUpperArm_TextBlock_MouseLeftButtonDown,
                out BackArmRightSlider, RightBackArmRoatated, out Num_Label_RightUpperArm, out Lock14));
            controlPanel.Children.Add(CreateJointRow(out RightHand_TextBlock, RightHand_TextBlock_MouseLeftButtonDown,
                out RightHandSlider, RightHandRoatated, out Num_Label_RightHand, out Lock15));
            controlPanel.Children.Add(CreateJointRow(out Head_TextBlock, Head_TextBlock_MouseLeftButtonDown,
                out HeadSlider, HeadRoatated, out Num_Label_Head, out Lock16));
            controlPanel.Children.Add(CreateJointRow(out Extra_Adaptor17, Extra_Adaptor17_MouseLeftButtonDown,
                out Extra_Adaptor_Slider17, Extra_Adaptor_Slider17_ValueChanged, out Num_Label_Extra_Adaptor17, out Lock17));

            StackControl18 = CreateJointRow(out Extra_Adaptor18, Extra_Adaptor18_MouseLeftButtonDown,
                out Extra_Adaptor_Slider18, Extra_Adaptor_Slider18_ValueChanged, out Num_Label_Extra_Adaptor18, out Lock18);
            controlPanel.Children.Add(StackControl18);
            StackControl19 = CreateJointRow(out Extra_Adaptor19, Extra_Adaptor19_MouseLeftButtonDown,
                out Extra_Adaptor_Slider19, Extra_Adaptor_Slider19_ValueChanged, out Num_Label_Extra_Adaptor19, out Lock19);
            controlPanel.Children.Add(StackControl19);
            StackControl20 = CreateJointRow(out Extra_Adaptor20, Extra_Adaptor20_MouseLeftButtonDown,
                out Extra_Adaptor_Slider20, Extra_Adaptor_Slider20_ValueChanged, out Num_Label_Extra_Adaptor20, out Lock20);
            controlPanel.Children.Add(StackControl20);

            controlPanel.Children.Add(CreateJointRow(out Extra_Adaptor21, Extra_Adaptor21_MouseLeftButtonDown,
                out Extra_Adaptor_Slider21, Extra_Adaptor_Slider21_ValueChanged, out Num_Label_Extra_Adaptor21, out Lock21));
            // The two wheel sliders are signed, -100..100, as MoveModel clamps them.
            Extra_Adaptor_Slider20.Minimum = -100;
            Extra_Adaptor_Slider20.Maximum = 100;
            Extra_Adaptor_Slider21.Minimum = -100;
            Extra_Adaptor_Slider21.Maximum = 100;
            controlPanel.Children.Add(CreateJointRow(out Extra_Adaptor22, null,
                out Extra_Adaptor_Slider22, Extra_Adaptor_Slider22_ValueChanged, out Num_Label_Extra_Adaptor22, out Lock22));
            controlPanel.Children.Add(CreateJointRow(out Extra_Adaptor23, null,
                out Extra_Adaptor_Slider23, Extra_Adaptor_Slider23_ValueChanged, out Num_Label_Extra_Adaptor23, out Lock23));

            // LockChecked reads the joint index from the button's name ("Lock17" gives 17).
            ToggleButton[] locks = { Lock0, Lock1, Lock2, Lock3, Lock4, Lock5, Lock6, Lock7, Lock8, Lock9, Lock10, Lock11,
                Lock12, Lock13, Lock14, Lock15, Lock16, Lock17, Lock18, Lock19, Lock20, Lock21, Lock22, Lock23 };
            for (int i = 0; i < locks.Length; i++)
            {
                locks[i].Name = "Lock" + i;
                // The row's first child is its label: 关节1 to 关节24, as in PrimalPositionEditWindow.
                ((TextBlock)((StackPanel)locks[i].Parent).Children[0]).Text = "关节" + (i + 1);
            }

            #endregion

            #region 速度面板控制

            SpeedPanel = new StackPanel { Orientation = Orientation.Horizontal };
            Speed_TextBlock = new TextBlock { Text = "速度" };
            Speed_TextBlock.MouseLeftButtonDown += Speed_TextBlock_MouseLeftButtonDown;
            // Speed runs 1..100 and the delay 0..100, as MoveModel and the text boxes limit them.
            SpeedSlider = new ScrollBar { Orientation = Orientation.Horizontal, Minimum = 1, Maximum = 100 };
            SpeedSlider.ValueChanged += SpeedLevelChanged;
            SpeedTextBox = new TextBox();
            SpeedTextBox.KeyDown += SpeedLevelChanged;
            SpeedTextBox.TextChanged += SpeedTextChanged;
            SpeedPanel.Children.Add(Speed_TextBlock);
            SpeedPanel.Children.Add(SpeedSlider);
            SpeedPanel.Children.Add(SpeedTextBox);
            controlPanel.Children.Add(SpeedPanel);

            #endregion

            #region 延时控制

            DelayPanel = new StackPanel { Orientation = Orientation.Horizontal };
            Delay_TextBlock = new TextBlock { Text = "延时" };
            Delay_TextBlock.MouseLeftButtonDown += Delay_TextBlock_MouseLeftButtonDown;
            TimeSlider = new ScrollBar { Orientation = Orientation.Horizontal, Minimum = 0, Maximum = 100 };
            TimeSlider.ValueChanged += TimeChanged;
            TimeTextBox = new TextBox();
            TimeTextBox.TextChanged += TimeTextChanged;
            DelayPanel.Children.Add(Delay_TextBlock);
            DelayPanel.Children.Add(TimeSlider);
            DelayPanel.Children.Add(TimeTextBox);
            controlPanel.Children.Add(DelayPanel);

            #endregion

            #region 音乐控制

            MusicGrid = new Grid();
            // The music options sit side by side in one row, each after its caption.
            StackPanel musicRow = new StackPanel { Orientation = Orientation.Horizontal };
            MusicGrid.Children.Add(musicRow);
            Music_Select_Text_Box_L = new TextBox();
            Music_Select_Text_Box_L.TextChanged += Custom_Text_Changed;
            Music_Select_Text_Box_H = new TextBox();
            Music_Select_Text_Box_H.TextChanged += Instruct_Text_Changed;
            Stop_RadioButton = new RadioButton { Content = "停止" };
            Stop_RadioButton.Checked += Music_Stop_Checked;
            Music_RadioButton_L = new RadioButton { Content = "自定义" };
            Music_RadioButton_L.Checked += Music_L_Checked;
            Continue_RadioButton = new RadioButton { Content = "继续" };
            Continue_RadioButton.Checked += Music_Continue_Checked;
            Speed_TextBlock_Copy = new TextBlock { Text = "音乐" };
            Speed_TextBlock_Copy1 = new TextBlock { Text = "低位" };
            Speed_TextBlock_Copy2 = new TextBlock { Text = "高位" };
            musicRow.Children.Add(Speed_TextBlock_Copy);
            musicRow.Children.Add(Stop_RadioButton);
            musicRow.Children.Add(Continue_RadioButton);
            musicRow.Children.Add(Music_RadioButton_L);
            musicRow.Children.Add(Speed_TextBlock_Copy1);
            musicRow.Children.Add(Music_Select_Text_Box_L);
            musicRow.Children.Add(Speed_TextBlock_Copy2);
            musicRow.Children.Add(Music_Select_Text_Box_H);
            controlPanel.Children.Add(MusicGrid);

            #endregion

            #region 按钮

            EditButtonsGrid = new Grid();
            Button cancelButton = new Button { Content = "取消", HorizontalAlignment = HorizontalAlignment.Left };
            cancelButton.Click += Cancel_Clicked;
            Button agreedButton = new Button { Content = "确定", HorizontalAlignment = HorizontalAlignment.Center };
            agreedButton.Click += Agreed_Clicked;
            Default_Pos_Button = new Button { Content = "默认姿态", HorizontalAlignment = HorizontalAlignment.Right };
            Default_Pos_Button.Click += Default_Pos_Button_Click;
            EditButtonsGrid.Children.Add(cancelButton);
            EditButtonsGrid.Children.Add(agreedButton);
            EditButtonsGrid.Children.Add(Default_Pos_Button);
            controlPanel.Children.Add(EditButtonsGrid);

            // The free-mode buttons start hidden, as FreeModeCancelClicked leaves them; only
            // openFreeMode shows them.
            FreeButtonsGrid = new Grid { Visibility = Visibility.Hidden };
            ConfirmButton = new Button { Content = "确认", HorizontalAlignment = HorizontalAlignment.Left };
            ConfirmButton.Click += ConfirmBtnClicked;
            ReadPositionButton = new Button { Content = "读取位置", HorizontalAlignment = HorizontalAlignment.Center };
            ReadPositionButton.Click += ReadPositionBtnClicked;
            CancelButton = new Button { Content = "取消", HorizontalAlignment = HorizontalAlignment.Right };
            CancelButton.Click += FreeModeCancelClicked;
            FreeButtonsGrid.Children.Add(ConfirmButton);
            FreeButtonsGrid.Children.Add(ReadPositionButton);
            FreeButtonsGrid.Children.Add(CancelButton);
            controlPanel.Children.Add(FreeButtonsGrid);

            Ellipse resetCameraEllipse = new Ellipse();
            resetCameraEllipse.MouseLeftButtonDown += ResetCamera_Click;
            viewGrid.Children.Add(resetCameraEllipse);
            Ellipse resetCameraEllipse1 = new Ellipse();
            resetCameraEllipse1.MouseLeftButtonDown += ResetCamera_Click;
            viewGrid.Children.Add(resetCameraEllipse1);

            Trans = new TransButton();
            LayoutRoot.Children.Add(Trans);

            #endregion
        }

        /// <summary>
        /// Works like the one-argument overload, plus a fresh MatrixTransform3D that starts as
        /// identity. A new part therefore sits where its mesh puts it until its matrix field is
        /// changed.
        /// </summary>
        private ModelVisual3D CreatePart(out MatrixTransform3D matrix, out GeometryModel3D model)
        {
            matrix = new MatrixTransform3D();
            ModelVisual3D part = CreatePart(out model);
            // The out field and the part's Transform are the same object, so later edits to the
            // field's Matrix move this part.
            part.Transform = matrix;
            return part;
        }

        /// <summary>
        /// Every part is added straight under RootGeometryContainer, so parts are flat siblings
        /// rather than a nested hierarchy. A part's transform does not carry over to any other
        /// part, and each movable part's matrix must hold its full placement on its own. The mesh is
        /// a blank placeholder square; each part gets its own unfrozen DiffuseMaterial, which
        /// Select_Organ and the brush resets recolour.
        /// </summary>
        private ModelVisual3D CreatePart(out GeometryModel3D model)
        {
            MeshGeometry3D mesh = new MeshGeometry3D();
            // The corners run counterclockwise seen from +z, so triangles 0-1-2 and 0-2-3 face +z.
            // With no BackMaterial set, the square is invisible from behind.
            mesh.Positions = new Point3DCollection { new Point3D(-5, -5, 0), new Point3D(5, -5, 0), new Point3D(5, 5, 0), new Point3D(-5, 5, 0) };
            mesh.TriangleIndices = new Int32Collection { 0, 1, 2, 0, 2, 3 };
            // Brushes.LightGray is frozen and shared, so recolour a part by giving its material a
            // new Brush, not by changing this one.
            model = new GeometryModel3D(mesh, new DiffuseMaterial(Brushes.LightGray));
            ModelVisual3D part = new ModelVisual3D { Content = model };
            // This needs RootGeometryContainer to be set, which InitializeComponent does before
            // its first CreatePart call.
            RootGeometryContainer.Children.Add(part);
            return part;
        }

        /// <summary>
        /// Builds one joint row and returns it. Callers get the row's four controls through the out
        /// parameters and add the returned panel themselves.
        /// </summary>
        private StackPanel CreateJointRow(out TextBlock label, MouseButtonEventHandler labelDown,
            out ScrollBar slider, RoutedPropertyChangedEventHandler<double> valueChanged,
            out TextBlock number, out ToggleButton lockButton)
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };

            label = new TextBlock();
            // labelDown may be null, as it is for rows 22 and 23, whose labels then ignore clicks.
            if (labelDown != null)
                label.MouseLeftButtonDown += labelDown;

            // The joint range 0..250, as MoveModel clamps it; the values go out as bytes. The width
            // is the edit-mode 250 that FreeModeCancelClicked restores (openFreeMode makes it 200).
            slider = new ScrollBar { Orientation = Orientation.Horizontal, Minimum = 0, Maximum = 250, Width = 250 };
            slider.ValueChanged += valueChanged;

            // The number label starts empty; nothing in this method fills it.
            number = new TextBlock();

            // Hidden outside free mode, as FreeModeCancelClicked leaves it; openFreeMode shows it.
            lockButton = new ToggleButton { Visibility = Visibility.Hidden };
            // All 24 lock buttons share LockChecked. Their Name, which that handler reads, is set
            // only after the row has been built.
            lockButton.Click += LockChecked;

            // The child order matters: InitializeComponent takes Children[0] of the lock button's
            // parent as the row label.
            row.Children.Add(label);
            row.Children.Add(slider);
            row.Children.Add(number);
            row.Children.Add(lockButton);
            return row;
        }
    }
}
