/*
 * Holds an ordered list of load controls and renders it in two forms: an XML load procedure built
 * from each control's underlying element, and a byte buffer of fixed-length ADM1 records. Every
 * add, insert or indexed set passes the collection's mask version to the incoming control, so a
 * control takes it from the list it joins. ReadOnly makes a snapshot on which every mutating
 * member throws NotSupportedException through ValidateAccess.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.Xml.ObjectModel;
using Microsoft.Xml.Serialization.GeneratedAssembly;

namespace Cyteza.Ets.Sdk.LoadControls
{
    public class LoadControls : IList<LoadControl>
    {
        /// <summary>
        /// Set only by the internal constructor; a ReadOnly copy leaves it null, but there it never
        /// reaches a control because ValidateAccess throws first.
        /// </summary>
        private readonly string _maskVersion;

        private readonly bool _isReadOnly;
        private readonly List<LoadControl> _loadControls = new List<LoadControl>();

        internal LoadControls(string maskVersion)
        {
            _maskVersion = maskVersion;
        }

        private LoadControls(bool isReadOnly)
        {
            _isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Copies the current references into a new list, so later changes to the source list do
        /// not show up, while the LoadControl objects themselves stay shared.
        /// </summary>
        public static LoadControls ReadOnly(LoadControls loadControls)
        {
            var ro = new LoadControls(true);
            ro._loadControls.AddRange(loadControls);
            return ro;
        }

        private void ValidateAccess()
        {
            if (_isReadOnly)
                throw new NotSupportedException();
        }

        internal string GetLoadControlXml()
        {
            var lps = new LoadProcedureSerializer();
            var settings = new XmlWriterSettings
            {
                Encoding = Encoding.UTF8,
                Indent = true,
                IndentChars = "  ",
                NamespaceHandling = NamespaceHandling.OmitDuplicates,
                NewLineChars = Environment.NewLine
            };

            var sb = new StringBuilder();
            // The writer is disposed, and so flushed, before sb is read, so all buffered output is
            // in sb when ToString runs.
            using (XmlWriter xw = XmlWriter.Create(sb, settings))
            {
                var lp = new LoadProcedure();
                foreach (LoadControl lc in _loadControls)
                    lp.Items.Add(lc.XmlObjectModelLoadControl);
                lps.Serialize(xw, lp);
            }
            return sb.ToString();
        }

        #region IList<LoadControl> Members

        public IEnumerator<LoadControl> GetEnumerator()
        {
            return _loadControls.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(LoadControl loadControl)
        {
            ValidateAccess();
            _loadControls.Add(loadControl);
            loadControl.SetMaskVersion(_maskVersion);
        }

        public void Clear()
        {
            ValidateAccess();
            _loadControls.Clear();
        }

        public bool Contains(LoadControl loadControl)
        {
            return _loadControls.Contains(loadControl);
        }

        public void CopyTo(LoadControl[] array, int arrayIndex)
        {
            _loadControls.CopyTo(array, arrayIndex);
        }

        public bool Remove(LoadControl loadControl)
        {
            ValidateAccess();
            return _loadControls.Remove(loadControl);
        }

        public int Count { get { return _loadControls.Count; } }

        public bool IsReadOnly { get { return _isReadOnly; } }

        public int IndexOf(LoadControl loadControl)
        {
            return _loadControls.IndexOf(loadControl);
        }

        public void Insert(int index, LoadControl loadControl)
        {
            ValidateAccess();
            _loadControls.Insert(index, loadControl);
            loadControl.SetMaskVersion(_maskVersion);
        }

        public void RemoveAt(int index)
        {
            ValidateAccess();
            _loadControls.RemoveAt(index);
        }

        public LoadControl this[int index]
        {
            get
            {
                return _loadControls[index];
            }
            set
            {
                ValidateAccess();
                _loadControls[index] = value;
                value.SetMaskVersion(_maskVersion);
            }
        }
        #endregion

        /// <summary>
        /// Uses the binary record buffer, not the XML form, wrapped in a Procedure tagged with the
        /// ADM1 interpreter id.
        /// </summary>
        public override string ToString()
        {
            Procedure p = new Procedure(){Data = GetLoadControlBytes(), Interpreter = LoadControl.Adm1InterpreterClsid};
            return p.ToString();
        }

        public void WriteAsInfoLog(Logger logger)
        {
            if (logger == null)
                throw new ArgumentNullException("logger");
            if (logger.IsInfoEnabled)
            {
                // Splitting on each character of NewLine leaves an empty entry between CR and LF
                // where NewLine has both; the empty check drops those and any blank lines.
                foreach (string line in this.ToString().Split(Environment.NewLine.ToCharArray()))
                    if (!string.IsNullOrEmpty(line))
                        logger.Info(line);
            }
        }

        /// <summary>
        /// Lays out Count + 2 records: record 0 stays zero, control i fills record i + 1, and the
        /// last record is zero except for a leading 0xff. With 3 controls and record length L the
        /// buffer is 5L bytes, the controls land at L, 2L and 3L, and 0xff sits at 4L. Each
        /// AsAdm1Record must hold at least L bytes or Array.Copy throws.
        /// </summary>
        internal byte[] GetLoadControlBytes()
        {
            byte[] reloadBuffer = new byte[(Count + 2) * LoadControl.Adm1RecordLength];
            for (int i = 0; i < Count; ++i)
            {
                Array.Copy(this[i].AsAdm1Record, 0, reloadBuffer, (i + 1) * LoadControl.Adm1RecordLength, LoadControl.Adm1RecordLength);
            }

            reloadBuffer[(Count + 1) * LoadControl.Adm1RecordLength] = 0xff;

            return reloadBuffer;
        }
    }
}
