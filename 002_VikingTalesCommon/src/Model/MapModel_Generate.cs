using System;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model
{
	internal partial class MapModel
	{
		public void Generate()
		{
			// Interim board until the level generator of issue 6 lands.
			_GenerateLevel5();
		}

		public MapUpdateResult UpdateState()
		{
			throw new NotImplementedException();
		}

		private ItemType _GetRandomItem()
		{
			throw new NotImplementedException();
		}
	}
}
