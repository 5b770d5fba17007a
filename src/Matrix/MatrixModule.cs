/*
 * Holds an identifier, a name and a DataTable in plain read/write properties with no checks, so
 * each stays null until a caller assigns it.
 */
using System.Data.SqlClient;

namespace BelleRia.Matrix
{
   public class MatrixModule
   {
       private string mID;
       private string mName;
       private System.Data.DataTable mTitleInfo;

       public string MID
       {
           get { return mID; }
           set { mID = value; }
       }

       public string MName 
       {
           get { return mName; }
           set { mName = value; }
       }

       /// <summary>
       /// The getter hands back the stored table itself, so edits through it change this object's
       /// data.
       /// </summary>
       public System.Data.DataTable TitleInfo 
       {
           get { return mTitleInfo; }
           set { mTitleInfo = value; }
       }

   }

}
