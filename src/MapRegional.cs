/// <summary>The part of the world map shown: the old (first) map or the new one.</summary>
public enum MapRegional
{
    oldmap,
    newmap
}
