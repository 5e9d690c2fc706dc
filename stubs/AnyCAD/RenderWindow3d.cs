// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): the 3D view keeps the scene nodes
// it is asked to show and fires RenderTick from its timer while anyone listens; nothing is drawn.
// Builds call it off the UI thread, so the scene list and the tick handlers are guarded by a lock.
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using AnyCAD.Platform;

namespace AnyCAD.Presentation
{
    public delegate void RenderEventHandler();

    public class RenderWindow3d : Control
    {
        private readonly object _lock = new object();
        private readonly List<SceneNode> _sceneNodes = new List<SceneNode>();
        private readonly System.Threading.Timer _timer;
        private RenderEventHandler _renderTick;

        public RenderWindow3d()
        {
            _timer = new System.Threading.Timer(OnTimer);
        }

        public Renderer Renderer { get; } = new Renderer();

        public RenderTimer RenderTimer { get; } = new RenderTimer();

        /// <summary>
        ///     The nodes shown since the scene was last cleared, in the order shown.
        /// </summary>
        public IReadOnlyList<SceneNode> SceneNodes
        {
            get
            {
                lock (_lock)
                {
                    return _sceneNodes.ToArray();
                }
            }
        }

        /// <summary>
        ///     Fired every RenderTimer.Interval milliseconds (on a pool thread, one tick at a time) while
        ///     a handler is attached.
        /// </summary>
        public event RenderEventHandler RenderTick
        {
            add
            {
                lock (_lock)
                {
                    var idle = _renderTick == null;
                    _renderTick += value;
                    if (idle && _renderTick != null)
                    {
                        ScheduleTick();
                    }
                }
            }
            remove
            {
                lock (_lock)
                {
                    _renderTick -= value;
                }
            }
        }

        public void ClearScene()
        {
            lock (_lock)
            {
                _sceneNodes.Clear();
            }
        }

        public SceneNode ShowGeometry(TopoShape shape, int id)
        {
            var node = new SceneNode(shape);
            ShowSceneNode(node);
            return node;
        }

        public void ShowSceneNode(SceneNode node)
        {
            lock (_lock)
            {
                _sceneNodes.Add(node);
            }
        }

        public void RequestDraw()
        {
        }

        public void FitAll()
        {
        }

        private void ScheduleTick()
        {
            _timer.Change(System.Math.Max(1, RenderTimer.Interval), Timeout.Infinite);
        }

        private void OnTimer(object state)
        {
            RenderEventHandler handler;
            lock (_lock)
            {
                handler = _renderTick;
            }
            if (handler == null)
            {
                return;
            }
            handler();
            lock (_lock)
            {
                if (_renderTick != null)
                {
                    ScheduleTick();
                }
            }
        }
    }

    public class Renderer
    {
        public void ShowWorkingGrid(bool show)
        {
        }
    }

    public class RenderTimer
    {
        /// <summary>
        ///     Milliseconds between ticks (about 30 a second until set).
        /// </summary>
        public int Interval { get; set; } = 33;
    }
}
