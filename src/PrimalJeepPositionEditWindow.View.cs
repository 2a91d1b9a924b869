/*
 * Builds the whole window in code: a root grid that holds a 3D viewport and a panel of joint
 * controls, with handlers defined elsewhere in the partial class attached to both.
 * InitializeComponent has to run first, because every other member here assumes its fields are
 * filled in. It creates the camera, the lights and an empty RootGeometryContainer before
 * BuildModelParts adds 108 placeholder parts to that container. BuildControlPanel then adds 24
 * rows, each with a label, a scrollbar and a value text, followed by the buttons. The
 * MatrixTransform3D fields are the same objects the parts render with, so changing one of them
 * moves its part on screen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace WPFPriviRel
{
    /// <summary>
    /// PrimalJeepPosition.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    {
        /// <summary>
        /// Points back at this window once InitializeComponent has run; before that it is null.
        /// </summary>
        internal PrimalJeepPositionEditWindow Window;
        internal Grid LayoutRoot;
        /// <summary>
        /// Receives the left and right mouse-button handlers. Its right-button-up event also
        /// bubbles to the grid that holds it.
        /// </summary>
        internal Viewport3D ModelView;
        /// <summary>
        /// Created here with default settings; no position, direction or field of view is set in
        /// this file.
        /// </summary>
        internal PerspectiveCamera camera;
        /// <summary>
        /// Top of the 3D scene. Its children are added in this order: the ambient light, the
        /// directional light, then the geometry container.
        /// </summary>
        internal ModelVisual3D World;
        internal ModelVisual3D AmbientLightContainer;
        internal AmbientLight AmbientLight;
        internal ModelVisual3D DirectionalLightContainer;
        internal DirectionalLight DirectionalLight;
        /// <summary>
        /// Parent of every model part. It starts empty and BuildModelParts adds parts in call
        /// order, so a part's index in Children equals the number of its DefaultMaterial field
        /// (DefaultMaterial counts as 0, head01 sits at index 1, handr03 at index 107).
        /// </summary>
        internal ModelVisual3D RootGeometryContainer;

        /// <summary>
        /// Each field in this block is one ModelVisual3D child of RootGeometryContainer. The name
        /// groups do not follow child order; BuildModelParts fixes that order.
        /// </summary>
        internal ModelVisual3D head00, head01, head02, head03;
        /// <summary>
        /// Each matrix field refers to the same MatrixTransform3D object that is assigned to its
        /// part's Transform. Changing its Matrix moves the part. Assigning a new object to the
        /// field does not, because the part keeps the old one.
        /// </summary>
        internal MatrixTransform3D head00_Matrix, head01_Matrix, head02_Matrix, head03_Matrix;
        internal ModelVisual3D ankell00, ankell01, ankelr00, ankelr01;
        internal MatrixTransform3D ankell00_Matrix, ankell01_Matrix, ankelr00_Matrix, ankelr01_Matrix;
        internal ModelVisual3D arml00, arml01, arml02, arml03, arml04, arml05, arml06, arml07, arml08, arml09;
        internal MatrixTransform3D arml00_Matrix, arml01_Matrix, arml02_Matrix, arml03_Matrix, arml04_Matrix, arml05_Matrix, arml06_Matrix, arml07_Matrix, arml08_Matrix, arml09_Matrix;
        internal ModelVisual3D armr00, armr01, armr02, armr03, armr04, armr05, armr06, armr07, armr08, armr09;
        internal MatrixTransform3D armr00_Matrix, armr01_Matrix, armr02_Matrix, armr03_Matrix, armr04_Matrix, armr05_Matrix, armr06_Matrix, armr07_Matrix, armr08_Matrix, armr09_Matrix;
        /// <summary>
        /// The back and body parts have no matrix field. AddPart leaves their Transform unset, so
        /// nothing in this file can move them.
        /// </summary>
        internal ModelVisual3D back00, back01, back02, back03, back04, back05;
        internal ModelVisual3D body00, body01, body02, body03, body04;
        internal ModelVisual3D bottoml00, bottoml01, bottomr00, bottomr01;
        internal MatrixTransform3D bottoml00_Matrix, bottoml01_Matrix, bottomr00_Matrix, bottomr01_Matrix;
        internal ModelVisual3D chest00, chest01, chest02, chestl03, chestl04, chestl05, chestr03, chestr04, chestr05;
        internal MatrixTransform3D chest00_Matrix, chest01_Matrix, chest02_Matrix, chestl03_Matrix, chestl04_Matrix, chestl05_Matrix, chestr03_Matrix, chestr04_Matrix, chestr05_Matrix;
        internal ModelVisual3D elbowl00, elbowl01, elbowl02, elbowl03, elbowr00, elbowr01, elbowr02, elbowr03;
        internal MatrixTransform3D elbowl00_Matrix, elbowl01_Matrix, elbowl02_Matrix, elbowl03_Matrix, elbowr00_Matrix, elbowr01_Matrix, elbowr02_Matrix, elbowr03_Matrix;
        internal ModelVisual3D footl00, footl01, footl02, footl03, footl04, footr00, footr01, footr02, footr03, footr04;
        internal MatrixTransform3D footl00_Matrix, footl01_Matrix, footl02_Matrix, footl03_Matrix, footl04_Matrix, footr00_Matrix, footr01_Matrix, footr02_Matrix, footr03_Matrix, footr04_Matrix;
        internal ModelVisual3D handl00, handl01, handl02, handl03, handr00, handr01, handr02, handr03;
        internal MatrixTransform3D handl00_Matrix, handl01_Matrix, handl02_Matrix, handl03_Matrix, handr00_Matrix, handr01_Matrix, handr02_Matrix, handr03_Matrix;
        internal ModelVisual3D kneel00, kneer00;
        internal MatrixTransform3D kneel00_Matrix, kneer00_Matrix;
        internal ModelVisual3D legl00, legl01, legl02, legl03, legl04, legr00, legr01, legr02, legr03, legr04;
        internal MatrixTransform3D legl00_Matrix, legl01_Matrix, legl02_Matrix, legl03_Matrix, legl04_Matrix, legr00_Matrix, legr01_Matrix, legr02_Matrix, legr03_Matrix, legr04_Matrix;
        internal ModelVisual3D shoulderl00, shoulderl01, shoulderl02, shoulderl03, shoulderl04, shoulderr00, shoulderr01, shoulderr02, shoulderr03, shoulderr04;
        internal MatrixTransform3D shoulderl00_Matrix, shoulderl01_Matrix, shoulderl02_Matrix, shoulderl03_Matrix, shoulderl04_Matrix, shoulderr00_Matrix, shoulderr01_Matrix, shoulderr02_Matrix, shoulderr03_Matrix, shoulderr04_Matrix;
        internal ModelVisual3D thighl00, thighl01, thighr00, thighr01;
        internal MatrixTransform3D thighl00_Matrix, thighl01_Matrix, thighr00_Matrix, thighr01_Matrix;
        internal ModelVisual3D tirel00, tirel01, tirer00, tirer01;
        internal MatrixTransform3D tirel00_Matrix, tirel01_Matrix, tirer00_Matrix, tirer01_Matrix;

        /// <summary>
        /// There are 108 of these, DefaultMaterial to DefaultMaterial107. They are numbered in the
        /// order of the AddPart calls in BuildModelParts, not in the order of the part fields, so
        /// read the mapping from those calls.
        /// </summary>
        internal GeometryModel3D DefaultMaterial, DefaultMaterial1, DefaultMaterial2, DefaultMaterial3, DefaultMaterial4, DefaultMaterial5, DefaultMaterial6, DefaultMaterial7, DefaultMaterial8, DefaultMaterial9;
        internal GeometryModel3D DefaultMaterial10, DefaultMaterial11, DefaultMaterial12, DefaultMaterial13, DefaultMaterial14, DefaultMaterial15, DefaultMaterial16, DefaultMaterial17, DefaultMaterial18, DefaultMaterial19;
        internal GeometryModel3D DefaultMaterial20, DefaultMaterial21, DefaultMaterial22, DefaultMaterial23, DefaultMaterial24, DefaultMaterial25, DefaultMaterial26, DefaultMaterial27, DefaultMaterial28, DefaultMaterial29;
        internal GeometryModel3D DefaultMaterial30, DefaultMaterial31, DefaultMaterial32, DefaultMaterial33, DefaultMaterial34, DefaultMaterial35, DefaultMaterial36, DefaultMaterial37, DefaultMaterial38, DefaultMaterial39;
        internal GeometryModel3D DefaultMaterial40, DefaultMaterial41, DefaultMaterial42, DefaultMaterial43, DefaultMaterial44, DefaultMaterial45, DefaultMaterial46, DefaultMaterial47, DefaultMaterial48, DefaultMaterial49;
        internal GeometryModel3D DefaultMaterial50, DefaultMaterial51, DefaultMaterial52, DefaultMaterial53, DefaultMaterial54, DefaultMaterial55, DefaultMaterial56, DefaultMaterial57, DefaultMaterial58, DefaultMaterial59;
        internal GeometryModel3D DefaultMaterial60, DefaultMaterial61, DefaultMaterial62, DefaultMaterial63, DefaultMaterial64, DefaultMaterial65, DefaultMaterial66, DefaultMaterial67, DefaultMaterial68, DefaultMaterial69;
        internal GeometryModel3D DefaultMaterial70, DefaultMaterial71, DefaultMaterial72, DefaultMaterial73, DefaultMaterial74, DefaultMaterial75, DefaultMaterial76, DefaultMaterial77, DefaultMaterial78, DefaultMaterial79;
        internal GeometryModel3D DefaultMaterial80, DefaultMaterial81, DefaultMaterial82, DefaultMaterial83, DefaultMaterial84, DefaultMaterial85, DefaultMaterial86, DefaultMaterial87, DefaultMaterial88, DefaultMaterial89;
        internal GeometryModel3D DefaultMaterial90, DefaultMaterial91, DefaultMaterial92, DefaultMaterial93, DefaultMaterial94, DefaultMaterial95, DefaultMaterial96, DefaultMaterial97, DefaultMaterial98, DefaultMaterial99;
        internal GeometryModel3D DefaultMaterial100, DefaultMaterial101, DefaultMaterial102, DefaultMaterial103, DefaultMaterial104, DefaultMaterial105, DefaultMaterial106, DefaultMaterial107;

        /// <summary>
        /// Created empty. Nothing in this file gives it any text.
        /// </summary>
        internal TextBlock TitleText;
        internal TextBlock LeftThigh_TextBlock, Num_Label_LeftThigh;
        /// <summary>
        /// Each joint value is the Value of a ScrollBar. It is a double, dragging produces
        /// fractional values, and nothing here rounds it.
        /// </summary>
        internal ScrollBar LeftThighSlider;
        internal TextBlock LeftLeg_TextBlock, Num_Label_LeftLeg;
        internal ScrollBar LeftLegSlider;
        internal TextBlock LeftAnkel_TextBlock, Num_Label_LeftAnkel;
        internal ScrollBar LeftAnkleSlider;
        internal TextBlock RightThigh_TextBlock, Num_Label_RightThigh;
        internal ScrollBar RightThighSlider;
        internal TextBlock RightLeg_TextBlock, Num_Label_RightLeg;
        internal ScrollBar RightLegSlider;
        internal TextBlock RightAnkel_TextBlock, Num_Label_RightAnkel;
        internal ScrollBar RightAnkleSlider;
        internal TextBlock LeftShoulder_TextBlock, Num_Label_LeftShoulder;
        /// <summary>
        /// The slider names do not always match the label names. The LeftShoulder row uses
        /// LeftArmSlider, and the upper-arm rows use BackArmLeftSlider and BackArmRightSlider.
        /// BuildControlPanel sets the pairing.
        /// </summary>
        internal ScrollBar LeftArmSlider;
        internal TextBlock RightShoulder_TextBlock, Num_Label_RightShoulder;
        internal ScrollBar RightArmSlider;
        internal TextBlock LeftBottom_TextBlock, Num_Label_LeftButtom;
        internal ScrollBar LeftBottomSlider;
        internal TextBlock LeftFoot_TextBlock, Num_Label_LeftFoot;
        internal ScrollBar LeftFootSlider;
        internal TextBlock RightBottom_TextBlock, Num_Label_RightButtom;
        internal ScrollBar RightBottomSlider;
        internal TextBlock RightFoot_TextBlock, Num_Label_RightFoot;
        internal ScrollBar RightFootSlider;
        internal TextBlock LeftUpperArm_TextBlock, Num_Label_LeftUpperArm;
        internal ScrollBar BackArmLeftSlider;
        internal TextBlock LeftHand_TextBlock, Num_Label_LeftHand;
        internal ScrollBar LeftHandSlider;
        internal TextBlock RightUpperArm_TextBlock, Num_Label_RightUpperArm;
        internal ScrollBar BackArmRightSlider;
        internal TextBlock RightHand_TextBlock, Num_Label_RightHand;
        internal ScrollBar RightHandSlider;
        internal TextBlock Head_TextBlock, Num_Label_Head;
        internal ScrollBar HeadSlider;
        /// <summary>
        /// These label fields have no _TextBlock suffix, unlike the rows above. Rows 22 and 23 get
        /// no click handler.
        /// </summary>
        internal TextBlock Extra_Adaptor17, Num_Label_Extra_Adaptor17;
        internal ScrollBar Extra_Adaptor_Slider17;
        internal TextBlock Extra_Adaptor18, Num_Label_Extra_Adaptor18;
        internal ScrollBar Extra_Adaptor_Slider18;
        internal TextBlock Extra_Adaptor19, Num_Label_Extra_Adaptor19;
        internal ScrollBar Extra_Adaptor_Slider19;
        internal TextBlock Extra_Adaptor20, Num_Label_Extra_Adaptor20;
        internal ScrollBar Extra_Adaptor_Slider20;
        internal TextBlock Extra_Adaptor21, Num_Label_Extra_Adaptor21;
        internal ScrollBar Extra_Adaptor_Slider21;
        internal TextBlock Extra_Adaptor22, Num_Label_Extra_Adaptor22;
        internal ScrollBar Extra_Adaptor_Slider22;
        internal TextBlock Extra_Adaptor23, Num_Label_Extra_Adaptor23;
        internal ScrollBar Extra_Adaptor_Slider23;
        /// <summary>
        /// Cancel, agree and manual-mode buttons, added in that order after the last joint row.
        /// </summary>
        internal Button CancelButton;
        internal Button AgreeButton;
        internal Button FreeButton;

        /// <summary>
        /// The order of steps matters: LayoutRoot exists before BuildControlPanel adds its panel to
        /// it, and RootGeometryContainer exists before BuildModelParts adds parts to it. The wheel
        /// handler on LayoutRoot fires over both the viewport and the panel. A right-button release
        /// over the viewport runs the viewport handler first and then bubbles to the grid handler,
        /// unless the first one marks the event handled. The grid's mouse-move handler sees moves
        /// only over the viewport area.
        /// </summary>
        public void InitializeComponent()
        {
            Window = this;

            LayoutRoot = new Grid();
            LayoutRoot.MouseWheel += ModelView_MouseWheel;
            Content = LayoutRoot;

            var viewGrid = new Grid();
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

            BuildModelParts();
            BuildControlPanel();
        }

        /// <summary>
        /// Adds 108 parts: 97 with a matrix and 11 without (back00 to back05 and body00 to body04).
        /// Inserting, removing or reordering a call shifts the child index and the DefaultMaterial
        /// number of every part after it.
        /// </summary>
        private void BuildModelParts()
        {
            // The first call, so head00 takes DefaultMaterial and child index 0.
            head00 = AddPart(out head00_Matrix, out DefaultMaterial);
            head01 = AddPart(out head01_Matrix, out DefaultMaterial1);
            head02 = AddPart(out head02_Matrix, out DefaultMaterial2);
            head03 = AddPart(out head03_Matrix, out DefaultMaterial3);
            ankell00 = AddPart(out ankell00_Matrix, out DefaultMaterial4);
            ankell01 = AddPart(out ankell01_Matrix, out DefaultMaterial5);
            ankelr00 = AddPart(out ankelr00_Matrix, out DefaultMaterial6);
            ankelr01 = AddPart(out ankelr01_Matrix, out DefaultMaterial7);
            arml00 = AddPart(out arml00_Matrix, out DefaultMaterial8);
            arml01 = AddPart(out arml01_Matrix, out DefaultMaterial9);
            arml02 = AddPart(out arml02_Matrix, out DefaultMaterial10);
            arml03 = AddPart(out arml03_Matrix, out DefaultMaterial11);
            arml04 = AddPart(out arml04_Matrix, out DefaultMaterial12);
            arml05 = AddPart(out arml05_Matrix, out DefaultMaterial13);
            arml06 = AddPart(out arml06_Matrix, out DefaultMaterial14);
            arml07 = AddPart(out arml07_Matrix, out DefaultMaterial15);
            arml08 = AddPart(out arml08_Matrix, out DefaultMaterial16);
            arml09 = AddPart(out arml09_Matrix, out DefaultMaterial17);
            armr00 = AddPart(out armr00_Matrix, out DefaultMaterial18);
            armr01 = AddPart(out armr01_Matrix, out DefaultMaterial19);
            armr02 = AddPart(out armr02_Matrix, out DefaultMaterial20);
            armr03 = AddPart(out armr03_Matrix, out DefaultMaterial21);
            armr04 = AddPart(out armr04_Matrix, out DefaultMaterial22);
            armr05 = AddPart(out armr05_Matrix, out DefaultMaterial23);
            armr06 = AddPart(out armr06_Matrix, out DefaultMaterial24);
            armr07 = AddPart(out armr07_Matrix, out DefaultMaterial25);
            armr08 = AddPart(out armr08_Matrix, out DefaultMaterial26);
            armr09 = AddPart(out armr09_Matrix, out DefaultMaterial27);
            // From here to body04, parts use the overload without a matrix, taking
            // DefaultMaterial28 to DefaultMaterial38.
            back00 = AddPart(out DefaultMaterial28);
            back01 = AddPart(out DefaultMaterial29);
            back02 = AddPart(out DefaultMaterial30);
            back03 = AddPart(out DefaultMaterial31);
            back04 = AddPart(out DefaultMaterial32);
            back05 = AddPart(out DefaultMaterial33);
            body00 = AddPart(out DefaultMaterial34);
            body01 = AddPart(out DefaultMaterial35);
            body02 = AddPart(out DefaultMaterial36);
            body03 = AddPart(out DefaultMaterial37);
            body04 = AddPart(out DefaultMaterial38);
            // Matrix parts resume with bottoml00 at index 39.
            bottoml00 = AddPart(out bottoml00_Matrix, out DefaultMaterial39);
            bottoml01 = AddPart(out bottoml01_Matrix, out DefaultMaterial40);
            bottomr00 = AddPart(out bottomr00_Matrix, out DefaultMaterial41);
            bottomr01 = AddPart(out bottomr01_Matrix, out DefaultMaterial42);
            chest00 = AddPart(out chest00_Matrix, out DefaultMaterial43);
            chest01 = AddPart(out chest01_Matrix, out DefaultMaterial44);
            chest02 = AddPart(out chest02_Matrix, out DefaultMaterial45);
            chestl03 = AddPart(out chestl03_Matrix, out DefaultMaterial46);
            chestl04 = AddPart(out chestl04_Matrix, out DefaultMaterial47);
            chestl05 = AddPart(out chestl05_Matrix, out DefaultMaterial48);
            chestr03 = AddPart(out chestr03_Matrix, out DefaultMaterial49);
            chestr04 = AddPart(out chestr04_Matrix, out DefaultMaterial50);
            chestr05 = AddPart(out chestr05_Matrix, out DefaultMaterial51);
            elbowl00 = AddPart(out elbowl00_Matrix, out DefaultMaterial52);
            elbowl01 = AddPart(out elbowl01_Matrix, out DefaultMaterial53);
            elbowl02 = AddPart(out elbowl02_Matrix, out DefaultMaterial54);
            elbowl03 = AddPart(out elbowl03_Matrix, out DefaultMaterial55);
            footl00 = AddPart(out footl00_Matrix, out DefaultMaterial56);
            footl01 = AddPart(out footl01_Matrix, out DefaultMaterial57);
            footl02 = AddPart(out footl02_Matrix, out DefaultMaterial58);
            footl03 = AddPart(out footl03_Matrix, out DefaultMaterial59);
            footl04 = AddPart(out footl04_Matrix, out DefaultMaterial60);
            footr00 = AddPart(out footr00_Matrix, out DefaultMaterial61);
            footr01 = AddPart(out footr01_Matrix, out DefaultMaterial62);
            footr02 = AddPart(out footr02_Matrix, out DefaultMaterial63);
            footr03 = AddPart(out footr03_Matrix, out DefaultMaterial64);
            footr04 = AddPart(out footr04_Matrix, out DefaultMaterial65);
            handl00 = AddPart(out handl00_Matrix, out DefaultMaterial66);
            handl01 = AddPart(out handl01_Matrix, out DefaultMaterial67);
            handl02 = AddPart(out handl02_Matrix, out DefaultMaterial68);
            handl03 = AddPart(out handl03_Matrix, out DefaultMaterial69);
            kneel00 = AddPart(out kneel00_Matrix, out DefaultMaterial70);
            kneer00 = AddPart(out kneer00_Matrix, out DefaultMaterial71);
            legl00 = AddPart(out legl00_Matrix, out DefaultMaterial72);
            legl01 = AddPart(out legl01_Matrix, out DefaultMaterial73);
            legl02 = AddPart(out legl02_Matrix, out DefaultMaterial74);
            legl03 = AddPart(out legl03_Matrix, out DefaultMaterial75);
            legl04 = AddPart(out legl04_Matrix, out DefaultMaterial76);
            legr00 = AddPart(out legr00_Matrix, out DefaultMaterial77);
            legr01 = AddPart(out legr01_Matrix, out DefaultMaterial78);
            legr02 = AddPart(out legr02_Matrix, out DefaultMaterial79);
            legr03 = AddPart(out legr03_Matrix, out DefaultMaterial80);
            legr04 = AddPart(out legr04_Matrix, out DefaultMaterial81);
            shoulderl00 = AddPart(out shoulderl00_Matrix, out DefaultMaterial82);
            shoulderl01 = AddPart(out shoulderl01_Matrix, out DefaultMaterial83);
            shoulderl02 = AddPart(out shoulderl02_Matrix, out DefaultMaterial84);
            shoulderl03 = AddPart(out shoulderl03_Matrix, out DefaultMaterial85);
            shoulderr00 = AddPart(out shoulderr00_Matrix, out DefaultMaterial86);
            shoulderr01 = AddPart(out shoulderr01_Matrix, out DefaultMaterial87);
            shoulderr02 = AddPart(out shoulderr02_Matrix, out DefaultMaterial88);
            shoulderr03 = AddPart(out shoulderr03_Matrix, out DefaultMaterial89);
            // shoulderl04 comes after shoulderr03, so it gets DefaultMaterial90, not a number next
            // to shoulderl03.
            shoulderl04 = AddPart(out shoulderl04_Matrix, out DefaultMaterial90);
            shoulderr04 = AddPart(out shoulderr04_Matrix, out DefaultMaterial91);
            thighl00 = AddPart(out thighl00_Matrix, out DefaultMaterial92);
            thighl01 = AddPart(out thighl01_Matrix, out DefaultMaterial93);
            thighr00 = AddPart(out thighr00_Matrix, out DefaultMaterial94);
            thighr01 = AddPart(out thighr01_Matrix, out DefaultMaterial95);
            // The four tyre parts take indices 96 to 99.
            tirel00 = AddPart(out tirel00_Matrix, out DefaultMaterial96);
            tirel01 = AddPart(out tirel01_Matrix, out DefaultMaterial97);
            tirer00 = AddPart(out tirer00_Matrix, out DefaultMaterial98);
            tirer01 = AddPart(out tirer01_Matrix, out DefaultMaterial99);
            // The right elbow and hand parts come last, at indices 100 to 107, even though their
            // fields are declared alongside the left-side ones.
            elbowr00 = AddPart(out elbowr00_Matrix, out DefaultMaterial100);
            elbowr01 = AddPart(out elbowr01_Matrix, out DefaultMaterial101);
            elbowr02 = AddPart(out elbowr02_Matrix, out DefaultMaterial102);
            elbowr03 = AddPart(out elbowr03_Matrix, out DefaultMaterial103);
            handr00 = AddPart(out handr00_Matrix, out DefaultMaterial104);
            handr01 = AddPart(out handr01_Matrix, out DefaultMaterial105);
            handr02 = AddPart(out handr02_Matrix, out DefaultMaterial106);
            handr03 = AddPart(out handr03_Matrix, out DefaultMaterial107);
        }

        /// <summary>
        /// Same as the matrix-free overload, plus a transform that the caller can reach through the
        /// out parameter.
        /// </summary>
        private ModelVisual3D AddPart(out MatrixTransform3D matrix, out GeometryModel3D material)
        {
            // A new MatrixTransform3D holds the identity matrix, so every part starts at the
            // origin, overlapping the others until its matrix is changed.
            matrix = new MatrixTransform3D();
            // The part is already inside RootGeometryContainer before its transform is attached;
            // both happen within this call, before anything renders.
            ModelVisual3D part = AddPart(out material);
            // Assigns the same instance that the caller's field receives, which is what links the
            // field to the part.
            part.Transform = matrix;
            return part;
        }

        /// <summary>
        /// Adds one part to RootGeometryContainer. With no model art, each part is a small blank
        /// tetrahedron with its own unfrozen DiffuseMaterial, which Select_Organ and the brush
        /// resets repaint. This fails if RootGeometryContainer is still null.
        /// </summary>
        private ModelVisual3D AddPart(out GeometryModel3D material)
        {
            // Each call builds its own mesh, so the parts share no geometry.
            var mesh = new MeshGeometry3D();
            // Four corners: vertex 0 at the origin, and vertices 1, 2 and 3 at 10 along x, y and
            // z.
            mesh.Positions = Point3DCollection.Parse("0,0,0 10,0,0 0,10,0 0,0,10");
            // Four triangles, three indices each, wound so every face points away from the solid.
            // For example, 0 2 1 gives (0,10,0)×(10,0,0) = (0,0,-100), which faces −z, away from
            // vertex 3. Likewise 1 2 3 gives (100,100,100), which faces outward.
            mesh.TriangleIndices = Int32Collection.Parse("0 2 1 0 1 3 0 3 2 1 2 3");
            // No BackMaterial is set, so faces seen from inside the tetrahedron are not drawn.
            material = new GeometryModel3D(mesh, new DiffuseMaterial(Brushes.White));
            // The model is the part's only content.
            var part = new ModelVisual3D { Content = material };
            // Added at the end of the container's children, which is what ties the call order to
            // the child index.
            RootGeometryContainer.Children.Add(part);
            // Returns the visual. The caller stores it and can set its transform.
            return part;
        }

        /// <summary>
        /// Adds the joint rows and buttons to a StackPanel inside LayoutRoot. Controls appear top
        /// to bottom in the order they are added.
        /// </summary>
        private void BuildControlPanel()
        {
            // Neither this panel nor the viewport grid is given a row or column, so both share
            // LayoutRoot's single cell. The panel, added second, is drawn over the viewport.
            var panel = new StackPanel();
            LayoutRoot.Children.Add(panel);

            // First entry in the panel, above the title text.
            var resetCameraButton = new Button { Content = "重置视角" };
            resetCameraButton.Click += ResetCamera_Click;
            panel.Children.Add(resetCameraButton);

            // Placed directly under the camera reset button.
            TitleText = new TextBlock();
            panel.Children.Add(TitleText);

            // Each row follows the same pattern: AddJointRow creates the controls, then the label
            // gets a click handler and the slider gets a value-changed handler.
            AddJointRow(panel, out LeftThigh_TextBlock, out LeftThighSlider, out Num_Label_LeftThigh);
            LeftThigh_TextBlock.MouseLeftButtonDown += LeftThigh_TextBlock_MouseLeftButtonDown;
            LeftThighSlider.ValueChanged += LeftThighRoatated;

            AddJointRow(panel, out LeftLeg_TextBlock, out LeftLegSlider, out Num_Label_LeftLeg);
            LeftLeg_TextBlock.MouseLeftButtonDown += LeftLeg_TextBlock_MouseLeftButtonDown;
            LeftLegSlider.ValueChanged += LeftLegRoatated;

            AddJointRow(panel, out LeftAnkel_TextBlock, out LeftAnkleSlider, out Num_Label_LeftAnkel);
            LeftAnkel_TextBlock.MouseLeftButtonDown += LeftAnkel_TextBlock_MouseLeftButtonDown;
            LeftAnkleSlider.ValueChanged += LeftAnkleRoatated;

            AddJointRow(panel, out RightThigh_TextBlock, out RightThighSlider, out Num_Label_RightThigh);
            RightThigh_TextBlock.MouseLeftButtonDown += RightThigh_TextBlock_MouseLeftButtonDown;
            RightThighSlider.ValueChanged += RightThighRoatated;

            AddJointRow(panel, out RightLeg_TextBlock, out RightLegSlider, out Num_Label_RightLeg);
            RightLeg_TextBlock.MouseLeftButtonDown += RightLeg_TextBlock_MouseLeftButtonDown;
            RightLegSlider.ValueChanged += RightLegRoatated;

            AddJointRow(panel, out RightAnkel_TextBlock, out RightAnkleSlider, out Num_Label_RightAnkel);
            RightAnkel_TextBlock.MouseLeftButtonDown += RightAnkel_TextBlock_MouseLeftButtonDown;
            RightAnkleSlider.ValueChanged += RightAnkleRoatated;

            // This row's slider is LeftArmSlider, handled by LeftArmRotated.
            AddJointRow(panel, out LeftShoulder_TextBlock, out LeftArmSlider, out Num_Label_LeftShoulder);
            LeftShoulder_TextBlock.MouseLeftButtonDown += LeftShoulder_TextBlock_MouseLeftButtonDown;
            LeftArmSlider.ValueChanged += LeftArmRotated;

            AddJointRow(panel, out RightShoulder_TextBlock, out RightArmSlider, out Num_Label_RightShoulder);
            RightShoulder_TextBlock.MouseLeftButtonDown += RightShoulder_TextBlock_MouseLeftButtonDown;
            RightArmSlider.ValueChanged += RightArmRotated;

            AddJointRow(panel, out LeftBottom_TextBlock, out LeftBottomSlider, out Num_Label_LeftButtom);
            LeftBottom_TextBlock.MouseLeftButtonDown += LeftBottom_TextBlock_MouseLeftButtonDown;
            LeftBottomSlider.ValueChanged += LeftBottomRoatated;

            AddJointRow(panel, out LeftFoot_TextBlock, out LeftFootSlider, out Num_Label_LeftFoot);
            LeftFoot_TextBlock.MouseLeftButtonDown += LeftFoot_TextBlock_MouseLeftButtonDown;
            LeftFootSlider.ValueChanged += LeftFootRoatated;

            AddJointRow(panel, out RightBottom_TextBlock, out RightBottomSlider, out Num_Label_RightButtom);
            RightBottom_TextBlock.MouseLeftButtonDown += RightBottom_TextBlock_MouseLeftButtonDown;
            RightBottomSlider.ValueChanged += RightBottomRoatated;

            AddJointRow(panel, out RightFoot_TextBlock, out RightFootSlider, out Num_Label_RightFoot);
            RightFoot_TextBlock.MouseLeftButtonDown += RightFoot_TextBlock_MouseLeftButtonDown;
            RightFootSlider.ValueChanged += RightFootRoatated;

            // This row pairs the LeftUpperArm label with BackArmLeftSlider.
            AddJointRow(panel, out LeftUpperArm_TextBlock, out BackArmLeftSlider, out Num_Label_LeftUpperArm);
            LeftUpperArm_TextBlock.MouseLeftButtonDown += LeftUpperArm_TextBlock_MouseLeftButtonDown;
            BackArmLeftSlider.ValueChanged += LeftBackArmRoatated;

            AddJointRow(panel, out LeftHand_TextBlock, out LeftHandSlider, out Num_Label_LeftHand);
            LeftHand_TextBlock.MouseLeftButtonDown += LeftHand_TextBlock_MouseLeftButtonDown;
            LeftHandSlider.ValueChanged += LeftHandRoatated;

            AddJointRow(panel, out RightUpperArm_TextBlock, out BackArmRightSlider, out Num_Label_RightUpperArm);
            RightUpperArm_TextBlock.MouseLeftButtonDown += RightUpperArm_TextBlock_MouseLeftButtonDown;
            BackArmRightSlider.ValueChanged += RightBackArmRoatated;

            AddJointRow(panel, out RightHand_TextBlock, out RightHandSlider, out Num_Label_RightHand);
            RightHand_TextBlock.MouseLeftButtonDown += RightHand_TextBlock_MouseLeftButtonDown;
            RightHandSlider.ValueChanged += RightHandRoatated;

            AddJointRow(panel, out Head_TextBlock, out HeadSlider, out Num_Label_Head);
            Head_TextBlock.MouseLeftButtonDown += Head_TextBlock_MouseLeftButtonDown;
            HeadSlider.ValueChanged += HeadRoatated;

            // Adaptor rows 17 to 21 have both click and slider handlers.
            AddJointRow(panel, out Extra_Adaptor17, out Extra_Adaptor_Slider17, out Num_Label_Extra_Adaptor17);
            Extra_Adaptor17.MouseLeftButtonDown += Extra_Adaptor17_MouseLeftButtonDown;
            Extra_Adaptor_Slider17.ValueChanged += Extra_Adaptor_Slider17_ValueChanged;

            AddJointRow(panel, out Extra_Adaptor18, out Extra_Adaptor_Slider18, out Num_Label_Extra_Adaptor18);
            Extra_Adaptor18.MouseLeftButtonDown += Extra_Adaptor18_MouseLeftButtonDown;
            Extra_Adaptor_Slider18.ValueChanged += Extra_Adaptor_Slider18_ValueChanged;

            AddJointRow(panel, out Extra_Adaptor19, out Extra_Adaptor_Slider19, out Num_Label_Extra_Adaptor19);
            Extra_Adaptor19.MouseLeftButtonDown += Extra_Adaptor19_MouseLeftButtonDown;
            Extra_Adaptor_Slider19.ValueChanged += Extra_Adaptor_Slider19_ValueChanged;

            AddJointRow(panel, out Extra_Adaptor20, out Extra_Adaptor_Slider20, out Num_Label_Extra_Adaptor20);
            Extra_Adaptor20.MouseLeftButtonDown += Extra_Adaptor20_MouseLeftButtonDown;
            Extra_Adaptor_Slider20.ValueChanged += Extra_Adaptor_Slider20_ValueChanged;

            AddJointRow(panel, out Extra_Adaptor21, out Extra_Adaptor_Slider21, out Num_Label_Extra_Adaptor21);
            Extra_Adaptor21.MouseLeftButtonDown += Extra_Adaptor21_MouseLeftButtonDown;
            Extra_Adaptor_Slider21.ValueChanged += Extra_Adaptor_Slider21_ValueChanged;
            // The two tyre sliders are signed, -100..100, as MoveModel clamps them.
            Extra_Adaptor_Slider20.Minimum = -100;
            // Value is still 0, which lies inside both the old range and the new one, so changing
            // the range leaves it unchanged.
            Extra_Adaptor_Slider20.Maximum = 100;
            Extra_Adaptor_Slider21.Minimum = -100;
            Extra_Adaptor_Slider21.Maximum = 100;

            // These two adaptor rows subscribe only to slider changes. Their labels get no click
            // handler.
            AddJointRow(panel, out Extra_Adaptor22, out Extra_Adaptor_Slider22, out Num_Label_Extra_Adaptor22);
            // Only the slider event is wired. Clicking this row's label does nothing.
            Extra_Adaptor_Slider22.ValueChanged += Extra_Adaptor_Slider22_ValueChanged;

            AddJointRow(panel, out Extra_Adaptor23, out Extra_Adaptor_Slider23, out Num_Label_Extra_Adaptor23);
            Extra_Adaptor_Slider23.ValueChanged += Extra_Adaptor_Slider23_ValueChanged;

            // The labels read 关节1 to 关节24 in row order, as in PrimalPositionEditWindow.
            TextBlock[] labels = { LeftThigh_TextBlock, LeftLeg_TextBlock, LeftAnkel_TextBlock, RightThigh_TextBlock,
                RightLeg_TextBlock, RightAnkel_TextBlock, LeftShoulder_TextBlock, RightShoulder_TextBlock, LeftBottom_TextBlock,
                LeftFoot_TextBlock, RightBottom_TextBlock, RightFoot_TextBlock, LeftUpperArm_TextBlock, LeftHand_TextBlock,
                RightUpperArm_TextBlock, RightHand_TextBlock, Head_TextBlock, Extra_Adaptor17, Extra_Adaptor18,
                Extra_Adaptor19, Extra_Adaptor20, Extra_Adaptor21, Extra_Adaptor22, Extra_Adaptor23 };
            // Numbers the labels from the array index. For example, i = 0 gives 关节1 on
            // LeftThigh_TextBlock, and i = 23 gives 关节24 on Extra_Adaptor23. The array has to list
            // the labels in the same order the rows were added, or the numbers will not match the
            // row positions.
            for (int i = 0; i < labels.Length; i++)
                labels[i].Text = "关节" + (i + 1);

            // The buttons come after all 24 rows.
            CancelButton = new Button { Content = "取消" };
            CancelButton.Click += Cancel_Clicked;
            panel.Children.Add(CancelButton);

            AgreeButton = new Button { Content = "确定" };
            AgreeButton.Click += Agreed_Clicked;
            panel.Children.Add(AgreeButton);

            // Its Click goes to FreeButton_Click, not to the cancel or agree handlers.
            FreeButton = new Button { Content = "手动模式" };
            FreeButton.Click += FreeButton_Click;
            panel.Children.Add(FreeButton);

            // This ellipse and the next one both send a left click to Reset_Clicked.
            var resetEllipse = new Ellipse();
            resetEllipse.MouseLeftButtonDown += Reset_Clicked;
            panel.Children.Add(resetEllipse);

            // A second entry that runs the same handler as the ellipse above.
            var resetEllipseOverlay = new Ellipse();
            resetEllipseOverlay.MouseLeftButtonDown += Reset_Clicked;
            panel.Children.Add(resetEllipseOverlay);
        }

        /// <summary>
        /// Adds a label, a slider and a value text, in that order, side by side in one horizontal
        /// row, and adds that row to the panel, so each joint takes one line.
        /// </summary>
        private void AddJointRow(Panel panel, out TextBlock name, out ScrollBar slider, out TextBlock number)
        {
            // A horizontal stack, so the label, slider and value sit on one line from left to
            // right.
            var row = new StackPanel { Orientation = Orientation.Horizontal };
            // The fixed width of 50 keeps every slider starting at the same x position. Its text
            // is filled in later by the numbering loop in BuildControlPanel.
            name = new TextBlock { Width = 50 };
            // Each slider holds one servo value, sent as a byte; joints range 0 to 250, as MoveModel
            // and the other editors clamp them (the tyre rows are set to -100..100 after).
            slider = new ScrollBar { Orientation = Orientation.Horizontal, Minimum = 0, Maximum = 250, Width = 200 };
            // Left empty here.
            number = new TextBlock();
            row.Children.Add(name);
            row.Children.Add(slider);
            row.Children.Add(number);
            // The row goes at the end of the panel, so the order of AddJointRow calls sets the
            // visual order of the rows.
            panel.Children.Add(row);
        }
    }
}
