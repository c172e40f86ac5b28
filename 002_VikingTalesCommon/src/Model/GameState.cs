/*
 * Keeps the running game's map, player info, inventory and statistics, and stores them as one
 * UTF-8 XML document with a "savedata" root in the file "save" through Registrar.Service. Each
 * Save first moves older files down a chain of two backups. Load fills the state from that file
 * and falls back to a new level 1 map when there is no saved map.
 */
using System.Text;
using System.Xml.Linq;
using VikingTales.Common.Dependency;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model
{
    class GameState
    {
        public GameState()
        {
            Reset();
        }


        public MapModel MapModel { get; set; }

        public PlayerInfo PlayerInfo { get; private set; }

        public bool DonotSaveMap { get; set; }

        public InventoryModel Inventory { get; private set; }

        public GameStatistics GameStatistics { get; private set; }

        public void Load()
        {
            // Only used to test that a save exists; _LoadXml reads the file again for parsing.
            byte[] data = Registrar.Service.LoadFile("save");
            if (data != null)
            {
                XElement xml = _LoadXml();

                PlayerInfo.LoadFromNode(xml.Element("player"));
                Inventory.LoadFromNode(xml.Element("inventory"));
                if (xml.Element("map") != null)
                {
                    MapModel = xml.Element("map").Create<MapModel>();
                }
                GameStatistics = new GameStatistics().Load(xml.Element("gameStatistics"));
            }
            // Covers both a missing save and a save written while DonotSaveMap was set.
            if (MapModel == null)
            {
                MapModel = new MapModel(1);
            }
        }

        private static XElement _LoadXml()
        {
            byte[] data = Registrar.Service.LoadFile("save");
            if (data == null)
                return null;
            string xmlString = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);

            XDocument xml = XDocument.Parse(xmlString);

            return xml.Element("savedata");
        }

        public void Reset()
        {
            // MapModel is not touched here, so a reset keeps whatever map is loaded.
            PlayerInfo = new PlayerInfo();
            Inventory = new InventoryModel();
            GameStatistics = new GameStatistics();
        }

        public void Save()
        {
            XDocument document = new XDocument();
            _SaveToXml(document);

            byte[] data = System.Text.Encoding.UTF8.GetBytes(document.ToString());
            // Backups rotate one slot per save: the oldest "save2" is dropped, "save1" becomes
            // "save2", "save" becomes "save1", then the new data is written.
            Registrar.Service.DeleteFile("save2");
            Registrar.Service.MoveFile("save1", "save2");
            Registrar.Service.MoveFile("save", "save1");
            Registrar.Service.SaveFile("save", data);
        }
        
        private void _SaveToXml(XDocument xml)
        {
            XElement savedata = new XElement("savedata");
            xml.Add(savedata);
            // DonotSaveMap skips the map for one save only; it is cleared here, so the following
            // save includes the map again.
            if (!DonotSaveMap) 
                savedata.Add(MapModel.ToXml("map"));
            else
                DonotSaveMap = false;
            
            savedata.Add(PlayerInfo.ToXml("player"));
            savedata.Add( Inventory.ToXml("inventory"));
            savedata.Add(GameStatistics.ToXml("gameStatistics"));
        }

        /// <summary>
        /// Reads the map out of the save file without changing the current state, returning a new
        /// level 1 map when the file or its map element is absent.
        /// </summary>
        internal MapModel LoadMapModel()
        {
            XElement xml = _LoadXml();
            if (xml == null || xml.Element("map") == null)
            {
                return new MapModel(1);
            }
            else
            {
                return xml.Element("map").Create<MapModel>();
            }
        }
    }
}
