namespace GameDataEditor
{
    /// <summary>
    /// These fields are static but not readonly, so any code may reassign them.
    /// </summary>
    public class GDE2DListItemKeys
    {
        public static string TwoDList_DevItem = "DevItem";
        public static string TwoDListCustom_custom = "custom";
    }
}
