/*
 * The shared preview that the component panels show: a canvas of the preview's size and the list
 * of what is drawn on it, WPF canvases and CAD entities alike, each at its own position and zoom.
 * Also the small entity and sequence helpers the model and panel files call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace obsaNex
{
    public static class GViewOption
    {
        public static List<CadElement> Entities = new List<CadElement>();
        public static Canvas Canvas = new Canvas { Width = 600, Height = 400 };
    }

    /// <summary>
    /// One item of the preview, placed at Position (pixels) and shown at Zoom.
    /// </summary>
    public abstract class CadElement
    {
        public Point3d Position { get; set; }
        public double Zoom { get; set; } = 1;
    }

    public class CadCanvas : CadElement
    {
        public Canvas Canvas;
        public CadCanvas(Canvas canvas) { Canvas = canvas; }
    }

    public class CadPolyline : CadElement
    {
        public Entity Entity;
        public CadPolyline(Entity entity) { Entity = entity; }
    }

    public static class EntityExtensions
    {
        /// <summary>
        /// Half transparent when true, opaque when false.
        /// </summary>
        public static Entity Transparent(this Entity entity, bool transparent)
        {
            entity.Transparency = new Autodesk.AutoCAD.Colors.Transparency(transparent ? (byte)127 : (byte)255);
            return entity;
        }

        public static Entity ColorIndex(this Entity entity, int colorIndex)
        {
            entity.ColorIndex = colorIndex;
            return entity;
        }

        /// <summary>
        /// Turns the entity by angle (radians) about basePoint in the XY plane; direction 1 is
        /// counterclockwise and -1 clockwise.
        /// </summary>
        public static Entity Rotate(this Entity entity, int direction, double angle, Point3d basePoint)
        {
            entity.TransformBy(Matrix3d.Rotation(direction * angle, Vector3d.ZAxis, basePoint));
            return entity;
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
