/*
 * Groups two strings and a list of objects as plain settable properties with no checks.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace BelleRia.Matrix
{
   public class MatrixSelectModule
   {
        private string mM;
        private List<object> mC;
        private string mR;

        public string M
        {
            get { return mM; }
            set { mM = value; }
        }
        /// <summary>
        /// Starts null, since nothing creates the list, so callers must assign one before adding
        /// items.
        /// </summary>
        public List<object> C
        {
            get { return mC; }
            set { mC = value; }
        }
        public string R
        {
            get { return mR; }
            set { mR = value; }
        }

    }

}
