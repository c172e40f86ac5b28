/*
 * Map events form a tree. NextArgs is the first child, and AllEvents flattens the tree in
 * depth-first order. ToMapUpdateResult wraps an event in a fresh root result.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model {
	internal class MapEventArgs : MapUpdateResult {
		public CharacterModel SourceCharacter { get; set; }
		public CharacterModel TargetCharacter { get; set; }
		public TileModel SourceTile { get; set; }
		public TileModel TargetTile { get; set; }
		public MapEventType Type { get; set; }

		public List<TileModel> Route { get; set; }
		public string Text { get; set; }
		public string Description { get; set; }
		public ItemType ItemType { get; set; }

		public MapEventArgs NextArgs {
			get {
				return this.Children.FirstOrDefault();
			}
			// Setting NextArgs appends a child rather than replacing the first one. A null value
			// is ignored.
			set {
				if (value != null)
					this.AddChild(value);
			}
		}

		public ObjectModel Object { get; set; }
		public int Distance { get; set; }
		public float Delay { get; set; }

		public MapUpdateResult ToMapUpdateResult(bool doNotAdvanceState = false) {
			var result = new MapUpdateResult() {
				DoNotAdvanceState = doNotAdvanceState
			};
			result.AddChild(this);
			return result;
		}

		public override IEnumerable<MapEventArgs> AllEvents {
			get {
				return _GetAllEvents(this);
			}
		}

		/// <summary>
		/// The node comes first, then each child's whole subtree in order. Example: A with children
		/// B (which has child D) and C yields A, B, D, C.
		/// </summary>
		private static IEnumerable<MapEventArgs> _GetAllEvents(MapEventArgs args) {
			var events = new List<MapEventArgs>();
			events.Add(args);
			events.AddRange(args.Children.SelectMany(x => _GetAllEvents(x)));
			return events;
		}

		public override string ToString() {
			return this.Type.ToString();
		}
	}
}
