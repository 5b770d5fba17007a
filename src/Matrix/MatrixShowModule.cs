/*
 * Gathers an ID, a name and an order value with three typed lists of condition, result and final
 * entries. The constructor gives each list an empty instance, so items can be added at once
 * without null checks.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace BelleRia.Matrix
{
   public class MatrixShowModule
   {
        private string mMID;
        private string mMatrixName;
        private int mOrderBy;
        private List<MatrixConditionModule> mCList;
        private List<MatrixResultModule> mRList;
        private List<MatrixFinalModule> mFList;

        public MatrixShowModule()
        {
            // These go through the setters, which store each list directly in its backing field.
            C = new List<MatrixConditionModule>();
            R = new List<MatrixResultModule>();
            F = new List<MatrixFinalModule>();
        }

        public string MID
        {
            get { return mMID; }
            set { mMID = value; }
        }

        public string MatrixName {
            get { return mMatrixName; }
            set { mMatrixName = value; }
        }

        public int OrderBy {
            get { return mOrderBy; }
            set { mOrderBy = value; }
        }

        /// <summary>
        /// C, R and F return the stored lists themselves, so a caller's changes alter this object;
        /// any setter can also replace a list or set it to null.
        /// </summary>
        public List<MatrixConditionModule> C {
            get { return mCList; }
            set { mCList = value; }
        }

        public List<MatrixResultModule> R {
            get { return mRList; }
            set { mRList = value; }
        }

        public List<MatrixFinalModule> F {
            get { return mFList; }
            set { mFList = value; }
        }

    }

}
