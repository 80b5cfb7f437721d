/*
 * Builds a row of up to five clickable areas from XML and connects each one to an action the
 * caller supplies. The nested Data first reads the bar's own attributes through the CArea.Data
 * chain. It then stores each "area" element as a D in a fixed array of slots. run draws the bar,
 * then for each filled slot creates an A, gives it that slot's D, adds it as a child and runs it
 * with the action at the same position. clear undoes this slot by slot and then clears the bar
 * itself. Both indexers are 1-based, so this[1] means slot 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;
using dalnetix.Data;

namespace dalnetix.UI.Panel
{
    public class CActionBar<A, D> : CBaseArea
        where A : CBaseClickArea, new()
        where D : CBaseClickArea.Data, new()
    {
        public new class Data : CBaseClickArea.Data
        {
            #region Attributes

            /// <summary>
            /// Next free slot while loading; it counts up from 0 and stops advancing once every
            /// slot is filled.
            /// </summary>
            int index;

            /// <summary>
            /// Field initializers run before the base constructor, so this array already exists
            /// when CArea.Data's constructor calls LoadData and so reaches LoadDataAdditions below.
            /// </summary>
            D[] areasData = new D[areasCapacity];

            #endregion

            public Data(XmlReader xml)
                : base(xml)
            {

            }

            #region Properties

            /// <summary>
            /// 1-based: this[1] returns slot 0 and this[5] returns slot 4; 0, negative values and
            /// values above the capacity return null, as does a slot that no area filled.
            /// </summary>
            public D this[int i]
            {
                get
                {
                    if (!IsValidIndex(i))
                    {
                        return null;
                    }
                    else return areasData[i - 1];
                }
            }

            internal D[] AreasData
            {
                get
                {
                    return this.areasData;
                }
            }

            private bool IsEmpty
            {
                get
                {
                    return this.areasData.Length == 0;
                }
            }

            private bool IsValidIndex(int index)
            {
                // Accepts 1 through the array length, which matches the 1-based indexers.
                return !IsEmpty && (index > 0) && (!(index > this.areasData.Length));
            }

            #endregion

            #region Methods

            /// <summary>
            /// Called with a subtree for each child element of the bar; every "area" element in it,
            /// the subtree's root included, becomes one D, and slots fill in document order.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:

                            string name = xml.Name;

                            if (name == "area")
                            {
                                using (XmlReader subtreeReader = xml.ReadSubtree())
                                {
                                    D data = new D();
                                    data.LoadData(subtreeReader);

                                    // A sixth or later "area" is still read but dropped, because
                                    // only five slots exist.
                                    if (index < areasData.Length)
                                    {
                                        areasData[index++] = data;
                                    }
                                }
                            }
            
                            break;
                    }
                }
            }

            #endregion
        }

        #region Attributes

        /// <summary>
        /// Shared by Data and the bar so both arrays have the same five slots, and slot i in one
        /// pairs with slot i in the other.
        /// </summary>
        private const byte areasCapacity = 5;

        private Data data;

        private A[] areas = new A[areasCapacity];

        #endregion

        public CActionBar() { }

        public CActionBar(Data data)
            : base(data)
        {
            this.data = data;
        }

        #region Properties

        public A this[int i]
        {
            get
            {
                if(!IsValidIndex(i))
                {
                    return null;
                }
                else return areas[i - 1];
            }
        }

        private bool IsEmpty
        {
            get
            {
                return this.areas.Length == 0;
            }
        }

        #endregion

        #region Methods

        private bool IsValidIndex(int index)
        {
            return !IsEmpty && (index > 0) && (!(index > this.areas.Length));
        }

        /// <summary>
        /// actions is matched to slots by position, so actions[2] belongs to the third slot even if
        /// earlier slots are empty. With fewer actions than the highest filled slot, the indexing
        /// throws, the catch logs it and the later slots are not built.
        /// </summary>
        public virtual void run(params Action<Point>[] actions)
        {
            base.run();

            try
            {
                for (int i = 0, length = data.AreasData.Length; i < length; ++i)
                {
                    D areaData = data.AreasData[i];

                    if(areaData != null)
                    {
                        A area = new A();
                        area.SetData(areaData);

                        this.Children.Add(area);

                        area.run(actions[i]);

                        this.areas[i] = area;
                    }
                }
            }
            catch (IndexOutOfRangeException e)
            {
                 CLog.logError(this.GetType().FullName, e);
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        public override void clear()
        {
            try
            {
                // Walks all five slots and skips those run left null; each built area releases its
                // parts before its slot is set to null.
                for (int i = 0, length = data.AreasData.Length; i < length; ++i)
                {
                    A area = this.areas[i];
                    if (area != null)
                    {
                        area.clear();
                        this.areas[i] = null;
                    }
                }
            }
            catch (IndexOutOfRangeException e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
            finally
            {
                // Runs even if an area throws, so the bar's own background icon is still released.
                base.clear();
            }
        }

        #endregion
    }

    /// <summary>
    /// Closes the bar's generics over CCustomClickArea and its Data, so each slot holds an icon and
    /// text click area.
    /// </summary>
    public sealed class CCustomActionBar : CActionBar<CCustomClickArea, CCustomClickArea.Data>
    {
        public CCustomActionBar() { }

        public CCustomActionBar(CActionBar<CCustomClickArea, CCustomClickArea.Data>.Data data)
            : base(data)
        {
        }
    }
}
