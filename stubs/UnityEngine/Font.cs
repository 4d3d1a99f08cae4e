// Stand-in for the Unity engine: Font and CharacterInfo; a font here is dynamic (it holds every printable character) and draws nothing.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public delegate void FontTextureRebuildCallback();

        public Material material;
        public string[] fontNames = new string[0];
        public CharacterInfo[] characterInfo = new CharacterInfo[0];

        public FontTextureRebuildCallback textureRebuildCallback { get; set; }

        public bool HasCharacter(char c) { return !char.IsControl(c); }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo();
            return false;
        }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
    }

    public struct CharacterInfo
    {
        public Rect uv;
        public bool flipped;
    }

    public enum FontStyle
    {
        Normal,
        Bold
    }
}
