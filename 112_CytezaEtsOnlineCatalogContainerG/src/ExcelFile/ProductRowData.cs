/*
 * Holds one row of the product sheet. Populate matches each column by reference against the
 * product sheet definition and stores the value in the matching field. A non-empty Comment or
 * Description header cell creates the object that its sub-columns then fill. IsEmpty tells
 * KeyedRowReader whether the row carries any data worth passing on.
 */
#region Using Directives

using System;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;

#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Row definition for the product definition rows
    /// </summary>
    public class ProductRowData : RowData
    {
        /// <summary>
        /// These stay null unless the row's Comment or Description cell holds text.
        /// </summary>
        public Description Description;
        public Comment Comment;

        public string Product;
        public string LifeType;
        public string Url;
        public string Picture;
        public string ExtraInfoRef;
        public string TechnicalInfoRef;

        public override void Populate(Column column, string value)
        {
            // Columns are matched by reference, so they must be the instances from
            // Excel.Sheets.Products, which is the sheet KeyedRowReader is given.
            if (column == Excel.Sheets.Products.Product)
            {
                Product = value;
            }
            else if (column == Excel.Sheets.Products.LifeType)
            {
                LifeType = value;
            }
            else if (column == Excel.Sheets.Products.URL)
            {
                Url = value;
            }
            else if (column == Excel.Sheets.Products.Picture)
            {
                Picture = value;
            }
            else if (column == Excel.Sheets.Products.ExtraInfo)
            {
                ExtraInfoRef = value;
            }
            else if (column == Excel.Sheets.Products.TechnicalInfo)
            {
                TechnicalInfoRef = value;
            }
            else if (column == Excel.Sheets.Products.Comment)
            {
                // The object is created only when the Comment cell has text. The reader fills a
                // parent column before its sub-columns, so a Comment Text with an empty Comment
                // cell is dropped.
                if (!string.IsNullOrEmpty(value))
                {
                    Comment = new Comment();
                }
            }
            else if (column == Excel.Sheets.Products.Description)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    Description = new Description();
                }
            }
            else if (column == Excel.Sheets.Products.Comment.Text && Comment != null)
            {
                Comment.Text = value;
            }
            else if (column == Excel.Sheets.Products.Comment.Language && Comment != null)
            {
                Comment.Language = value;
            }
            else if (column == Excel.Sheets.Products.Comment.StartDate && Comment != null)
            {
                Comment.StartDate = value;
            }
            else if (column == Excel.Sheets.Products.Comment.EndDate && Comment != null)
            {
                Comment.EndDate = value;
            }
            else if (column == Excel.Sheets.Products.Description.Text && Description != null)
            {
                Description.Text = value;
            }
            else if (column == Excel.Sheets.Products.Description.Language && Description != null)
            {
                Description.Language = value;
            }
        }

        private static bool Empty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
        /// <summary>
        /// True when the object is absent or the selected field is empty; the delegate is called
        /// only when obj is not null.
        /// </summary>
        private static bool AbsentOrEmpty(object obj, Func<string> value)
        {
            return obj == null || string.IsNullOrEmpty(value());
        }
        /// <summary>
        /// A row is empty only when every plain reference field and every comment and description
        /// part is empty. Product is not checked; when it serves as the key column the reader never
        /// populates it.
        /// </summary>
        public override bool IsEmpty()
        {
            return Empty(LifeType) && Empty(Url) && Empty(Picture) && Empty(ExtraInfoRef) && Empty(TechnicalInfoRef) 
                && AbsentOrEmpty(Comment, () => Comment.Text) && AbsentOrEmpty(Comment, () => Comment.Language) && AbsentOrEmpty(Comment, () => Comment.StartDate) && AbsentOrEmpty(Comment, () => Comment.EndDate)
                && AbsentOrEmpty(Description, () => Description.Text) && AbsentOrEmpty(Description, () => Description.Language);
        }
    }
}
