/*
 * Carries one result entry: a string ID, a name and an integer order value, each a plain property
 * without validation.
 */
using System.Data.SqlClient;

namespace BelleRia.Matrix
{
   public class MatrixResultModule
   {
       private string mRID;
       private string mResultName;
       private int mOrderBy;

       public string RID
       {
           get { return mRID; }
           set { mRID = value; }
       }
       public string ResultName
       {
           get { return mResultName; }
           set { mResultName = value; }
       }
       /// <summary>
       /// Holds 0 until a value is assigned.
       /// </summary>
       public int OrderBy
       {
           get { return mOrderBy; }
           set { mOrderBy = value; }
       }
   }
}
