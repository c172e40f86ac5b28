/*
 * Extends the menu frame with a clipped, vertically draggable item list. Items are grouped into
 * sheets of five, stacked inside a drag container that sits within a clip container. Only the
 * first sheet is shown until the user drags. OnGesture turns free drags inside the clip area into
 * a clamped vertical offset and shows only the sheets around the current scroll position. Gestures
 * it does not claim are passed on to the base popup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Display;

namespace VikingTales.Common.View.Menus
{
    class BaseScrollableMenuView : BaseMenuView
    {
        /// <summary>
        /// Pages of up to five items each, stacked vertically inside _itemDragContainer.
        /// </summary>
        private readonly List<DisplayObjectContainer> _itemSheets = new List<DisplayObjectContainer>();
        private DisplayObjectContainer _itemDragContainer;
        /// <summary>
        /// Drag state: whether a drag is under way, where the finger started, and where the
        /// container was at that moment.
        /// </summary>
        private bool _isDragging;
        private Vector2 _dragStart;
        private Vector2 _initialPos;

        public DisplayObjectContainer ItemDragContainer
        {
            get { return _itemDragContainer; }
        }

        /// <summary>
        /// When true, free drags do not scroll and fall through to the base popup.
        /// </summary>
        public bool PreventScrolling { get; set; }

        public BaseScrollableMenuView(float topMargin, float bottomMargin, Func<string> titleFunc) : base(topMargin, bottomMargin, titleFunc)
        {
            // Built only to measure an item's width for centring.
            var sampleItem = new ScrollableMenuItem();

            // ClipHeight 240 bounds the visible list height, and the container takes the frame's
            // scale.
            var clipContainer = new DisplayObjectContainer
                                    {
                                        Scale = ContentScale,
                                        ClipHeight = 240
                                    };
            // Centres the list horizontally within the width of this view's second child, in the
            // container's scaled units.
            AddChild(clipContainer, 
                ContentX + (Children.Skip(1).First().ActualWidth - sampleItem.ActualWidth*clipContainer.GlobalScale)/2, 
                ContentY + 40*ContentScale);

            // Scrolling moves this container, while the clip container stays fixed.
            _itemDragContainer = new DisplayObjectContainer();
            clipContainer.AddChild(_itemDragContainer);
        }

        public ScrollableMenuItem AddItem(string text, string imgName, Action action, string description = null, Action onImageHold = null, Action onRemove = null, string descriptionName = null)
        {
            var item = new ScrollableMenuItem(imgName, action, description, onImageHold, onRemove, descriptionName) {TextBlock = {Text = text}};

            DisplayObjectContainer itemSheet;
            // A new sheet starts when there is none yet or the last one holds five items. Each
            // sheet is placed 280 units (5 × 56) below the previous one, so the third sheet sits
            // at Y 560.
            if (_itemSheets.Count == 0 || _itemSheets.Last().Children.Count() == 5)
            {
                itemSheet = new DisplayObjectContainer();
                _itemDragContainer.AddChild(itemSheet, 0, 56*5*_itemSheets.Count);
                _itemSheets.Add(itemSheet);
            }
            var last = _itemSheets.Last();
            last.AddChild(item, 0, 56 * last.Children.Count());

            // Hides every sheet after the first, so a freshly filled list shows five items until a
            // drag reveals more.
            _itemSheets.Skip(1).ForEach(x=>x.Visible = false);

            return item;
        }

        /// <summary>
        /// Clears the display children and the sheet list together, so the next AddItem starts a
        /// first sheet at Y 0. The container's scroll offset is left as it was.
        /// </summary>
        public void ClearItems()
        {
            _itemDragContainer.Clear();
            _itemSheets.Clear();
        }

        public override void OnGesture(TouchGestureArgs args)
        {
            var gesture = args.Gesture;

            if (args.IsHandled)
                return;

            // Checked on every event, so movement outside the visible list area is not applied.
            var isInView = _itemDragContainer.Parent.IsInClipRect(gesture.Position.X, gesture.Position.Y);

            if (gesture.GestureType == GestureType.FreeDrag && !Game1.IsLocked && isInView && PreventScrolling == false)
            {
                // The first free-drag event records the start point and container position. Later
                // events move relative to these.
                if (!_isDragging)
                {
                    _dragStart = gesture.Position;
                    _isDragging = true;
                    _initialPos = new Vector2(_itemDragContainer.X, _itemDragContainer.Y);
                }

                var diff = gesture.Position - _dragStart;
                // Converts screen movement into the container's own units by undoing both scales.
                diff /= ContentScale*GlobalScale;

                // A page spans 285 units, so Y -600 gives page 2. That sheet and the next one are
                // shown, covering the view while it straddles two sheets.
                var currentPage = (int)(Math.Abs(_itemDragContainer.Y)/285);
                _itemSheets.ForEach(x=>x.Visible = false);
                if (currentPage < _itemSheets.Count) _itemSheets[currentPage].Visible = true;
                if (currentPage < _itemSheets.Count - 1) _itemSheets[currentPage + 1].Visible = true;

                // Limits Y to between 0 and 228 minus the container height. For example, a height
                // of 560 allows Y down to -332.
                var min_Y = -_itemDragContainer.Height + 233 - 5;
                _itemDragContainer.Y = Math.Min(0, Math.Max(min_Y, _initialPos.Y + diff.Y));
            }
            else if (gesture.GestureType == GestureType.DragComplete)
            {
                _isDragging = false;
            }

            // Claimed only while a drag is in progress. DragComplete resets the flag, so that
            // gesture also reaches the base.
            args.IsHandled = _isDragging;

            
            if(!args.IsHandled) base.OnGesture(args);
        }
    }
}
