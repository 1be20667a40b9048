namespace FontDoctor.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// The collections are changed in place (Add, RemoveAt), so they are assigned back before
        /// saving; otherwise Mono does not save them.
        /// </summary>
        public override void Save()
        {
            this["fontFolderPaths"] = fontFolderPaths;
            this["recentScanFolderPaths"] = recentScanFolderPaths;
            base.Save();
        }
    }
}
