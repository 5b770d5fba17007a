namespace BelleRia.Matrix
{
   /// <summary>
   /// One condition of a table shown by MatrixShowModule.C.
   /// </summary>
   public class MatrixConditionModule
   {
   }

   /// <summary>
   /// One final value of a table shown by MatrixShowModule.F.
   /// </summary>
   public class MatrixFinalModule
   {
   }
}
