using GameModels.Game;

namespace NetworkApi.DataObjects
{
    /// <summary>
    /// Type and Count keep their defaults unless set inside this class.
    /// </summary>
    public class Prize
    {


        //Constructors
        public Prize() { }


        //Properties
        /// <summary>
        /// Gets the type of the prize. See BundleType
        /// </summary>        
        public BundleType Type { get; private set; }

        /// <summary>
        /// Gets the count of the prize different from type to type
        /// </summary>
        public uint Count { get; private set; }
    }
}
