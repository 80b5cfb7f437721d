/*
 * The loaded product library: the catalog of bus products and the power products (loads), with
 * their categories. A library file is a JSON array of catalog products; a directory is loaded
 * file by file. A filter set by SetCatalogFilter narrows what Catalog shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Library.ProductCategories;
using Welsaria.Omega.Core.Library.Products;

namespace Welsaria.Omega.Core.Library.Catalog
{
    public static class LibraryManager
    {
        private static readonly List<CatalogProduct> _catalog = new List<CatalogProduct>();
        private static Predicate<CatalogProduct> _filter;

        public static IEnumerable<CatalogProduct> Catalog => _catalog.Where(p => _filter == null || _filter(p)).ToList();
        public static List<Product> PowerProducts { get; } = new List<Product>();
        public static List<ProductCategory> Categories { get; } = new List<ProductCategory>();
        public static List<ProductCategory> PowerProductCategories { get; } = new List<ProductCategory>();

        public static CatalogProduct Find(string productId) =>
            productId == null ? null : _catalog.FirstOrDefault(p => p.ProductId == productId);

        /// <summary>
        /// Null shows the whole catalog again.
        /// </summary>
        public static void SetCatalogFilter(Predicate<CatalogProduct> filter) => _filter = filter;

        public static void LoadFile(string path) => _catalog.AddRange(Read(path));

        public static void LoadDirectory(string path)
        {
            foreach (var file in Files(path))
                LoadFile(file);
        }

        /// <summary>
        /// Loads the power products (loads) of every library file of the directory.
        /// </summary>
        public static void LoadGlobalLibraries(string path)
        {
            foreach (var file in Files(path))
                PowerProducts.AddRange(JsonConvert.DeserializeObject<List<Product>>(File.ReadAllText(file)) ?? new List<Product>());
        }

        public static void Clear()
        {
            _catalog.Clear();
            _filter = null;
            PowerProducts.Clear();
            Categories.Clear();
            PowerProductCategories.Clear();
        }

        private static IEnumerable<string> Files(string path) =>
            Directory.Exists(path) ? Directory.GetFiles(path, "*.json").OrderBy(f => f) : Enumerable.Empty<string>();

        private static IEnumerable<CatalogProduct> Read(string path) =>
            JsonConvert.DeserializeObject<List<CatalogProduct>>(File.ReadAllText(path)) ?? new List<CatalogProduct>();
    }
}
