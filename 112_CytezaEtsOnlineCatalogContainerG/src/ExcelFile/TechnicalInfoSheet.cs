/*
 * Describes the "Technical Infos" worksheet as five single-cell columns, ID through Description,
 * numbered 1 to 5. TechnicalInfoProvider reads each row's values through these columns' Cell.Col,
 * so renumbering here moves where the loader looks.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    public class TechnicalInfoSheet : Sheet
    {
        public Column ID = new Column { Name = "ID", Cell = new Cell(1) };
        public Column File = new Column { Name = "File", Cell = new Cell(2) };
        public Column Language = new Column { Name = "Language", Cell = new Cell(3) };
        public Column Version = new Column { Name = "Version", Cell = new Cell(4) };
        public Column Description = new Column { Name = "Description", Cell = new Cell(5) };

        public TechnicalInfoSheet()
            : base()
        {
            Name = "Technical Infos";
            
            Columns = new Column[]
                          {
                              ID, File, Language, Version, Description
                          };
        }
    }
}
