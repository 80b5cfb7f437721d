using System.Collections.Generic;

namespace lanleLor.Base
{
    public class Product
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the supported firmwares.
        /// </summary>
        /// <value>The supported firmwares.</value>
        public List<string> SupportedFirmwares { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Product"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public Product(string name)
        {
            Name = name;
            SupportedFirmwares = new List<string>();
        }
    }
}
