/*
 * Describes where each field sits on the "Products" worksheet: eight top-level columns, of which
 * Comment and Description are groups with their own sub-columns. The Columns arrays fix the order
 * of the layout, and each column keeps its Cell so readers can look values up by column. Field
 * initializers run before the constructor body, so every column object already exists when the
 * Columns arrays are built from them.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    public class ProductSheet : Sheet
    {
        public Column Product = new Column { Name = "Product", Cell = new Cell(1) };
        public Column LifeType = new Column { Name = "Life type", Cell = new Cell(2) };
        public Column URL = new Column { Name = "URL", Cell = new Cell(3) };
        public Column Picture = new Column { Name = "Picture", Cell = new Cell(4) };
        public CommentColumn Comment = new CommentColumn();
        public DescriptionColumn Description = new DescriptionColumn();
        /// <summary>
        /// The top-level numbers jump from Picture's 4 to 11 because the nested comment columns
        /// take 5 to 8 and the description columns take 9 and 10 as their second Cell argument.
        /// </summary>
        public Column ExtraInfo = new Column { Name = "Extra Info", Cell = new Cell(11) };
        public Column TechnicalInfo = new Column { Name = "Technical Info", Cell = new Cell(12) };

        public ProductSheet()
            : base()
        {
            Name = "Products";

            Columns = new Column[]
                          {
                              Product, LifeType, URL, Picture, Comment, Description, ExtraInfo, TechnicalInfo
                          };
        }

        public class CommentColumn : Column
        {
            public Column Text = new Column { Name = "Text", Cell = new Cell(2, 5) };
            public Column Language = new Column { Name = "Language", Cell = new Cell(2, 6) };
            public Column StartDate = new Column { Name = "Start date", Cell = new Cell(2, 7) };
            public Column EndDate = new Column { Name = "End date", Cell = new Cell(2, 8) };

            public CommentColumn()
                : base()
            {
                Name = "Comment";

                Columns = new Column[]
                              {
                                  Text, Language, StartDate, EndDate
                              };

                // The group's own Cell shares its second argument, 5, with its first sub-column,
                // Text.
                Cell = new Cell(1, 5);
            }
        }

        public class DescriptionColumn : Column
        {
            public Column Text = new Column { Name = "Text", Cell = new Cell(2, 9) };
            public Column Language = new Column { Name = "Language", Cell = new Cell(2, 10) };

            public DescriptionColumn()
                : base()
            {
                Name = "Description";

                Columns = new Column[]
                              {
                                  Text, Language
                              };

                // Likewise 9 here matches the second argument of the description's Text column.
                Cell = new Cell(1, 9);
            }
        }
    }
}
