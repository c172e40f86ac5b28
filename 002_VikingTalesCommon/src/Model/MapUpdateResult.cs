/*
 * Groups map events into a tree and runs a callback once every child event has finished. AddChild
 * links each event back to this result and gives it an OnDone that counts completions. When the
 * count equals the number of children, this result's own OnDone runs. The static factories build
 * results that either keep the map waiting for the player or let it advance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VikingTales.Common.Model
{
  internal class MapUpdateResult
  {
    private readonly List<MapEventArgs> _children = new List<MapEventArgs>();

    public IEnumerable<MapEventArgs> Children
    {
      get
      {
        return _children.AsEnumerable();
      }
    }

    public MapUpdateResult Parent { get; private set; }

    public Action OnDone { get; set; }

    public MapUpdateResultType ResultType { get; set; }

    public bool DoNotAdvanceState { get; set; }

    public bool ForceAdvance { get; set; }

    public MapUpdateResult()
    {
      ResultType = MapUpdateResultType.Normal;
    }

    public void AddChild(MapEventArgs args)
    {
      if (args == null)
        return;
      _children.Add(args);
      args.Parent = this;
      // Replaces any OnDone the child already had. The count is compared with the current number
      // of children: with two children, OnDone runs only after the second completion.
      args.OnDone = new Action(() =>
      {
        lock (this)
        {
          ++_completed;
          if (_completed == _children.Count
            && OnDone != null)
          {
            OnDone();
          }
        }
      });
    }

    private int _completed;

    public static MapUpdateResult WaitForPlayer
    {
      get
      {
        return WaitForPlayerWithArgs(null);
      }
    }

    public static MapUpdateResult Advance
    {
      get
      {
        return AdvanceWithArgs(null);
      }
    }

    public static MapUpdateResult WaitForPlayerWithArgs(MapEventArgs args)
    {
      var result = new MapEventArgs();
      if (args != null)
      {
        result.AddChild(args);
        // An event attached while waiting for the player marks the result so the map state is not
        // advanced.
        result.DoNotAdvanceState = true;
      }
      return result;
    }

    public static MapUpdateResult AdvanceWithArgs(MapEventArgs args)
    {
      var result = new MapEventArgs();
      if (args != null)
      {
        result.AddChild(args);
      }
      else
      {
        // With no child event to complete, the advance is requested explicitly through
        // ForceAdvance.
        result.ForceAdvance = true;
      }
      return result;
    }

    public virtual IEnumerable<MapEventArgs> AllEvents
    {
      get
      {
        // Flattens the tree by asking each child for its own events, and ToArray evaluates the
        // result at once.
        return Children.SelectMany(x => x.AllEvents).ToArray();
      }
    }
  }
}
