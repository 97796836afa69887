namespace Zaldazo.Utilities.WCFExceptionHandling
{
    #region Using Statements.
    using System;
    using System.ServiceModel.Configuration;
    #endregion

    /// <summary>
    /// Exception marshalling element.
    /// </summary>
    public class ExceptionMarshallingElement : BehaviorExtensionElement
    {
        /// <summary>
        /// Gets the BehaviorType.
        /// </summary>
        public override Type BehaviorType
        {
            get
            {
                return typeof(ExceptionMarshallingBehavior);
            }
        }

        /// <summary>
        /// Creates the BehaviorType.
        /// </summary>
        /// <returns>The new behavior type.</returns>
        protected override object CreateBehavior()
        {
            return new ExceptionMarshallingBehavior();
        }
    }
}
