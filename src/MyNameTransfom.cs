/*
 * Supplies a SharpZipLib name transform that returns null for directory names and cuts file names
 * to their last part, turning "a/b/c.txt" into "c.txt".
 */
using ICSharpCode.SharpZipLib.Core;



namespace BelleRia
{
    public class MyNameTransfom : INameTransform
    {

        public MyNameTransfom()
        {
            
        }
        #region INameTransform 成员

        public string TransformDirectory(string name)
        {
            return null;
        }

        public string TransformFile(string name)
        {
            return System.IO.Path.GetFileName(name);
        }

        #endregion
    }

}
