using System;
using System.Diagnostics;
using Ionic.Zip;

namespace Ionic
{
    /// <summary>
    ///   The base class for file selection.
    /// </summary>
    abstract class SelectionCriterion
    {
        /// <summary>
        /// Defaults to false, so criteria emit no diagnostics unless Verbose is set.
        /// </summary>
        private bool _verbose;

        /// <summary>
        ///   Determines if the called <c>SelectionCriterion</c> matches with the external, non-enumerated
        ///   actual filesystem item described by filename.
        /// </summary>
        /// <param name="filename">the filename to evaluate the called SelectionCriterion against</param>
        /// <returns>the result of the evaluation</returns>
        internal abstract bool Evaluate(System.String filename);


        /// <summary>
        ///   Determines if the called <c>SelectionCriterion</c> matches with the previously
        ///   retrieved entry.
        /// </summary>
        /// <param name="entry">the entry to evaluate the called SelectionCriterion against</param>
        /// <returns>the result of the evaluation</returns>
        internal abstract bool Evaluate(ZipEntry entry);

        /// <summary>
        ///   A bool indicating whether diagnostic messages should be emitted while
        ///   evaluating the selection criteria.
        /// </summary>
        internal virtual bool Verbose
        {
            get { return _verbose; }
            set { _verbose = value; }
        }

        /// <summary>
        /// Calls to this method, and the evaluation of their arguments, are dropped at compile time
        /// unless the SelectorTrace symbol is defined where the call is made.
        /// </summary>
        [Conditional("SelectorTrace")]
        protected static void CriterionTrace(string format, params object[] args)
        {
        }
    }
}
