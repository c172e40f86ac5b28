using System;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model
{
	internal partial class MapModel
	{
		public void Generate()
		{
			throw new NotImplementedException();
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
