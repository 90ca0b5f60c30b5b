/*
 * Code-behind for the anchor-bolt panel, which forwards each button, drag and wheel event to the
 * MAnchorBolt held in Model. Text edits, the end of a drag, zooming and discard all redraw the
 * preview by giving Drawing a fresh list copied from Model.Entities. Dragging the Thumb0 handle
 * stores its canvas position as the drawing offset, with the Y sign flipped. isMoved is set when a
 * drag finishes and cleared by confirm or discard.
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
    /// AnchorBolt.xaml 的交互逻辑
    /// </summary>
    public partial class AnchorBolt : UserControl
    {
        /// <summary>
        /// Every handler reads this without a null check, so it must be set before the panel raises
        /// any event.
        /// </summary>
        MAnchorBolt Model;
        int CbCaption = 0;
        bool isMoved;
        public AnchorBolt()
        {
            InitializeComponent();
            Model = MainWindow.Model.MAnchorBolt;
            DataContext = Model;
            Loaded += (s, e) => GViewOption.ShowIn(PreviewHost);
        }

        //实时显示表格绘制图像
        private void TbHeight_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A new DispatcherTimer with the default zero interval fires on a later dispatcher
            // pass, so the redraw runs after this text event returns. The Tick handler stops the
            // timer, so each keystroke causes one redraw.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Tick += (s, e1) =>
            {
                timer.Stop();
                List<Entity> entities = new List<Entity>();
                Model.Entities.ForEach(ent => entities.Add(ent));
                Model.Drawing(entities);
            };
            timer.Start();
        }
     
        /// <summary>
        /// 预览表格绘制图像
        /// </summary>
        private void PreviewButton_Click(object sender, RoutedEventArgs e)
        {
            Model.PreviewsModel();
        }


        private void DimScaleButton_Click(object sender, RoutedEventArgs e)
        {
            using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { Model.SetDimScale(); }
        }

        private void DimStyButton_Click(object sender, RoutedEventArgs e)
        {
            using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { Model.SetDimStyle(); }
        }

        /// <summary>
        /// 移动图纸
        /// </summary>
        private void Thumb0_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Invoke on the UI thread finishes the delegate before DragDelta returns. Canvas Y
            // grows downward, so the top is negated: a thumb moved to Top 20 gives DrawingOffsetY
            // -20.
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

        }

        /// <summary>
        /// 终止移动图纸
        /// </summary>
        private void Thumb0_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // The redraw happens once, when the drag ends, and not on every DragDelta.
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
                this.Thumb0.Focus();
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// 移动鼠标控制图纸大小
        /// </summary>
        private void Thumb0_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolling up adds one zoom step. Scrolling down acts only from MultiView 2 up, moves
            // by Delta/120 whole steps using integer division, and never goes below 2. So
            // MultiView 5 with Delta -240 becomes 3, MultiView 2 with Delta -120 stays 2, and
            // Delta -60 gives no step but still redraws.
            if (e.Delta > 0)
            {
                this.Model.MultiView++;
                List<Entity> entities = new List<Entity>();
                this.Model.Entities.ForEach(ent => entities.Add(ent));
                this.Model.Drawing(entities);
            }
            else if (this.Model.MultiView >= 2)
            {
                this.Model.MultiView = Math.Max(2, e.Delta / 120 + this.Model.MultiView);
                List<Entity> entities = new List<Entity>();
                this.Model.Entities.ForEach(ent => entities.Add(ent));
                this.Model.Drawing(entities);
            }
        }

        /// <summary>
        /// 绘制地脚螺栓
        /// </summary>
        private void SelectTubeButt_Click(object sender, RoutedEventArgs e)
        {

            // The dialog gets this same Model as its DataContext, and ShowDialog blocks until the
            // dialog closes; OK draws the bolt.
            var dlg = new AnchorBoltRampDialog
            {
                DataContext = Model
            };
            if (dlg.ShowDialog() == true)
            {
                using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { Model.Operating(); }
            }

        }

        /// <summary>
        /// 确认绘制地脚螺栓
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
            // The first discard clears DataContext and the Thumb0 field, so later discards skip
            // this branch and Grid0_MouseDown no longer focuses anything. The redraw below runs on
            // every click.
            if (this.Thumb0 != null)
            {
                using (Acad.DocumentManager.MdiActiveDocument.LockDocument()) { this.Model.WeldingHole(); }
                this.Thumb0.Focus();
                base.DataContext = null;
                this.Thumb0 = null;
            }

            List<Entity> entities = new List<Entity>();
            Model.Entities.ForEach(ent => entities.Add(ent));
            Model.Drawing(entities);
            this.isMoved = false;
        }

    }
}
