/*
 * Code-behind for the bolt-group panel, which drives an MBoltGroup model the way the anchor-bolt
 * panel drives its model. Each redraw copies Model.Entities into a fresh list, and the Thumb0
 * canvas position becomes the drawing offset. The differences are these: isMoved is also cleared
 * when a drag starts, discard redraws only once Thumb0 is gone, and ResetDrawing puts the preview
 * back at a fixed offset, calls WeldingHole and rebuilds the drawing. The rebuild goes in order:
 * entities; the up, left and right dimension lists; the left and up value tables; then the
 * optional floor and beam-flange dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices.Filters;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Runtime;

using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using System.Windows.Threading;


namespace obsaNex
{
    /// <summary>
    /// BoltGroup.xaml 的交互逻辑
    /// </summary>
    public partial class BoltGroup : UserControl
    {
        /// <summary>
        /// Every handler reads this without a null check, so it must be set before the panel raises
        /// any event.
        /// </summary>
        MBoltGroup Model;
        int firstIndex = 0;
        int secondIndex = 0;
        int thirdIndex = 0;
        int CbCaption = 0;
        bool isMoved;
        public BoltGroup()
        {
            this.InitializeComponent();
            this.Model = MainWindow.Model.MBoltGroup;
            base.DataContext = this.Model;
            Loaded += (s, e) => GViewOption.ShowIn(PreviewHost);
        }

        /// <summary>
        /// 实时显示表格绘制图像
        /// </summary>
        private void TbHeight_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The default zero interval defers the redraw until this text event has returned. The
            // timer stops itself on the first tick, so each edit causes one redraw.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Tick += delegate(object s, EventArgs e1)
			{
                timer.Stop();
                List<Entity> entities = new List<Entity>();
                this.Model.Entities.ForEach(ent => entities.Add(ent));
                this.Model.Drawing(entities);
            };
            timer.Start();
        }

        /// <summary>
        /// 绘制预览图表格
        /// </summary>
        private void PreviewButton_Click(object sender, RoutedEventArgs e)
        {
            this.Model.PreviewsModel();
        }


        private void DimScaleButton_Click(object sender, RoutedEventArgs e)
        {
            using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { this.Model.SetDimScale(); }
        }

        private void DimStyButton_Click(object sender, RoutedEventArgs e)
        {
            using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { this.Model.SetDimStyle(); }
        }
        
        /// <summary>
        /// 移动图纸
        /// </summary>
        private void Thumb0_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // This runs before the handler returns. The stored offset is the thumb's canvas Left
            // and the negated canvas Top, because canvas Y grows downward.
            var thumb = (System.Windows.Controls.Primitives.Thumb)sender;
            base.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
            {
                Canvas.SetLeft(thumb, Canvas.GetLeft(thumb) + e.HorizontalChange);
                Canvas.SetTop(thumb, Canvas.GetTop(thumb) + e.VerticalChange);

                this.Model.DrawingOffsetX = Canvas.GetLeft(thumb);
                this.Model.DrawingOffsetY = -Canvas.GetTop(thumb);
            }));
        }

        /// <summary>
        /// 开始移动图纸
        /// </summary>
        private void Thumb0_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {

            // Clearing the flag here means isMoved is true only after a drag that has finished.
            this.isMoved = false;
        }

        /// <summary>
        /// 终止移动图纸
        /// </summary>
        private void Thumb0_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            this.isMoved = true;
            List<Entity> entities = new List<Entity>();
            this.Model.Entities.ForEach(ent => entities.Add(ent));
            this.Model.Drawing(entities);
        }


        /// <summary>
        /// 单击图纸
        /// </summary>
        private void Grid0_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Thumb0 != null)
            {
                // Any exception thrown by Focus is swallowed and the click is ignored.
                try
                {
                    this.Thumb0.Focus();
                }
                catch
                {
                    return;
                }
            }
        }
        /// <summary>
        /// 移动鼠标控制图纸大小
        /// </summary>
        private void Thumb0_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolling up adds one step. Scrolling down needs MultiView of at least 2 and never
            // drops below 2: MultiView 4 with Delta -120 becomes 3, and -60 becomes 0 through
            // integer division, which leaves it unchanged.
            if (e.Delta > 0)
            {
                this.Model.MultiView++;
                List<Entity> entities = new List<Entity>();
                this.Model.Entities.ForEach(ent => entities.Add(ent));
                this.Model.Drawing(entities);
            }
            else
            {
                if (this.Model.MultiView >= 2)
                {
                    this.Model.MultiView = Math.Max(2, e.Delta / 120 + this.Model.MultiView);
                    List<Entity> entities = new List<Entity>();
                    this.Model.Entities.ForEach(ent => entities.Add(ent));
                    this.Model.Drawing(entities);
                }
            }
        }
        /// <summary>
        /// 绘制螺栓布置放样图
        /// </summary>
        private void SelectTubeButt_Click(object sender, RoutedEventArgs e)
        {
            // The dialog shares this Model as its DataContext and blocks until it closes, so
            // anything it changes is on the model once ShowDialog returns; OK draws the group.
            var dlg = new BoltGroupRampDialog
            {
                DataContext = Model
            };
            if (dlg.ShowDialog() == true)
            {
                using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { Model.Operating(); }
            }

        }
        
        /// <summary>
        /// 绘制螺栓布置放样图
        /// </summary>
        private void OkTestButton_Click(object sender, RoutedEventArgs e)
        {
            this.isMoved = false;
        }

        /// <summary>
        /// 放弃
        /// </summary>
        private void giveButton_Click(object sender, RoutedEventArgs e)
        {
            // While Thumb0 is still set, this clears it and the DataContext without redrawing.
            // After that, each click redraws from Model.Entities and clears isMoved.
            if (this.Thumb0 != null) 
            {
                using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { this.Model.WeldingHole(); }
                this.Thumb0.Focus();
                base.DataContext = null;
                this.Thumb0 = null;
            }
            else
            {
                List<Entity> entities = new List<Entity>();
                this.Model.Entities.ForEach(ent => entities.Add(ent));
                this.Model.Drawing(entities);
                this.isMoved = false;
                return;
            }
        }

        /// <summary>
        /// 图纸拖到菜单标注项
        /// </summary>
        private async void ResetDrawing_Click(object sender, RoutedEventArgs e)
        {
            
            // With the fixed offset 36, 12, Left becomes 36 and Top becomes -16 - 12 = -28.
            // DragDelta later takes DrawingOffsetY as minus Top, so a drag from here starts from
            // 28.
            this.Model.DrawingOffsetX = 36;
            this.Model.DrawingOffsetY =12;
            var thumb = (System.Windows.Controls.Primitives.Thumb)FindName("Thumb0");
            thumb.SetValue(Canvas.LeftProperty, this.Model.DrawingOffsetX);
            thumb.SetValue(Canvas.TopProperty, -16 - this.Model.DrawingOffsetY);
            using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { this.Model.WeldingHole(); }

            // WeldingHole is called before any of these redraws, so the rebuilt parts follow its
            // result.
            List<Entity> entities = new List<Entity>();
            this.Model.Entities.ForEach(ent => entities.Add(ent));
            this.Model.Drawing(entities);

            // Drawing takes three list types here: entities, dimensions and doubles. Each call
            // gets a copy of the model's collection, not the collection itself.
            List<Autodesk.AutoCAD.DatabaseServices.Dimension> upDims = new List<Autodesk.AutoCAD.DatabaseServices.Dimension>();
            this.Model.UpDim.ForEach(ent => upDims.Add(ent));
            this.Model.Drawing(upDims);

            List<Autodesk.AutoCAD.DatabaseServices.Dimension> leftDims = new List<Autodesk.AutoCAD.DatabaseServices.Dimension>();
            this.Model.LeftDim.ForEach(ent => leftDims.Add(ent));
            this.Model.Drawing(leftDims);

            List<Autodesk.AutoCAD.DatabaseServices.Dimension> rightDims = new List<Autodesk.AutoCAD.DatabaseServices.Dimension>();
            this.Model.RightDim.ForEach(ent => rightDims.Add(ent));
            this.Model.Drawing(rightDims);

            // The LeftDic values go to the Drawing overload for doubles. The UpDic values go to
            // Draw below, with a true flag and their own base point.
            List<double> leftValues = new List<double>();
            this.Model.LeftDic.Values.ForEach(ent => leftValues.Add(ent));
            this.Model.Drawing(leftValues);

            List<double> upValues = new List<double>();
            this.Model.UpDic.Values.ForEach(ent => upValues.Add(ent));
            // upTable only supplies an empty entity list for Draw to fill. The up table is placed
            // 400 units to the right of UpBasePoint, so an UpBasePoint of (0,0) gives (400,0).
            MWeldingHole upTable = new MWeldingHole { Title = "焊接孔", Entities = new List<Entity>() };
            this.Model.Draw(upValues, upTable.Entities, 0.0, true, this.Model.UpBasePoint.Add(new Vector2d(400.0, 0.0)));

            if (this.Model.IsFloorDis)
            {
                // The floor-distance point sits 100 below the left view length, labelled with
                // FloorDis as its text. With LeftL 500 and a FloorDis of 250, the point is
                // (250,-600).
                Point3d t = new Point3d(this.Model.FloorDis.Value, -this.Model.LeftL - 100.0, 0.0);
                List<Point3d> points = new List<Point3d>();
                points.Add(t);
                List<string> texts = new List<string>();
                texts.Add(this.Model.FloorDis.ToString());
                this.Model.AlignedDimension(null, this.Model.LeftBasePoint, points, texts);
            }
            if (this.Model.IsBeamFlangeUp)
            {
                // Both points lie on the line y = -LeftL - 100, one at x = -100 and one at x =
                // -LeftW - 100. They pair in order with the upper and lower flange texts, so LeftW
                // 300 and LeftL 500 give (-100,-600) and (-400,-600).
                List<Point3d> points = new List<Point3d>();
                points.Add(new Point3d(-100.0, -this.Model.LeftL - 100.0, 0.0));
                points.Add(new Point3d(-this.Model.LeftW - 100.0, -this.Model.LeftL - 100.0, 0.0));
                List<string> texts = new List<string>();
                texts.Add(this.Model.BeamFlangeUp.ToString());
                texts.Add(this.Model.BeamFlangeDown.ToString());
                this.Model.AlignedDimension(null, this.Model.LeftBasePoint, points, texts);
            }
        }
    }
}
