namespace CalroVex.Utils
{
    using System;

    /// <summary>
    /// This struct allows for a single scalar to have a name that will be different
    /// from the name assigned to the actual scalar.  
    /// </summary>
    public struct ScalarNameReplacement
    {     
        /// <summary>
        /// Being a struct, a default instance carries no name, so Name can be null even without
        /// calling the constructor.
        /// </summary>
        private readonly Guid _scalarId;

        private readonly string _name;

        #region Constructor

        /// <summary>
        /// Creates a new 'ScalarNameReplacement' object.
        /// </summary>
        public ScalarNameReplacement(Guid scalarId, string name)
        {
            _scalarId = scalarId;
            // The name is stored as given; null or duplicate names are not rejected here.
            _name = name;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the id of the scalar that this object is replacing the name for.
        /// </summary>
        public Guid ScalarId
        {
            get { return _scalarId; }
        }
               

        /// <summary>
        /// Gets the new name of the scalar.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
        #endregion
    }
}
