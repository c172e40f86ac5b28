using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;
using VikingTales.Common.Dependency;

namespace TexturePackerLoader
{
  ///<summary>
  /// Loads a SpriteSheet
  ///</summary>
  public class SpriteSheetLoader
  {
    private readonly ContentManager contentManager;

    public Texture2D Texture { get; private set; }

    public SpriteSheetLoader(ContentManager contentManager)
    {
      this.contentManager = contentManager;
    }

    /// <summary>
    /// Lines are read through the registered platform service rather than the content manager, so
    /// the data file is opened as plain text.
    /// </summary>
    private string[] ReadDataFile(string dataFile)
    {
      return Registrar.Service.ReadAllLines(dataFile);
    }

    /// <summary>
    /// Blank lines and lines starting with '#' are comments in the data file and must be skipped.
    /// </summary>
    private static bool IsDataRow(string row)
    {
      return !string.IsNullOrEmpty(row) && !row.StartsWith("#");
    }
  }
}
