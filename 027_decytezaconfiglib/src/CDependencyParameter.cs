using System;
using System.Collections.Generic;

namespace de.cyteza.config_lib
{
    public class CDependencyParameter
    {
        private List<int> valueList;
        
        /// <summary>
        /// Item was added by exist-prj and removed by not-exit-prj
        /// </summary>
        public string follow { get; set; }
        public string CombineAnd { get; set; }
        public string CombineOr { get; set; }

        /// <summary>
        /// UID of prj-file
        /// </summary>
        public string id = "";
        /// <summary>
        /// Dependency is by True/False (checkbox in prj as exdependency)
        /// </summary>
        public bool by = true;


        /// <summary>
        /// create a binary dependency
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_by"></param>
        /// <param name="_follow"></param>
        public CDependencyParameter(string _id, bool _by, string _follow)
        {
            id = _id;
            by = _by;
            follow = _follow;
        }

        /// <summary>
        /// create a value dependency
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_selection"></param>
        public CDependencyParameter(string _id, string _selection)
        {
            id = _id;

            string[] sellist = _selection.Split(';');
            int digit = 0;
            valueList = new List<int>();

            foreach (string value in sellist)
            {
                if (int.TryParse(value, out digit))
                {
                    valueList.Add(digit);
                }
            }
        }

        public bool CheckValue(int val)
        {
            if (valueList != null)
            {
                foreach (int i in valueList)
                {
                    if (val == i)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        //mehrere calcDependency-Abhängigkeiten wurden zusammengeführt
        public bool HasAdditionalDependency
        {
            get { return !string.IsNullOrEmpty(CombineAnd) || !string.IsNullOrEmpty(CombineOr); }
        }

        public string AdditionalDependency
        {
            get
            {
                if (!string.IsNullOrEmpty(CombineOr))
                {
                    return CombineOr;
                }
                else if (!string.IsNullOrEmpty(CombineAnd))
                {
                    return CombineAnd;
                }
                
                return null;
            }
        }

 		public bool Combine(bool value1, bool value2)
		{
			if (!string.IsNullOrEmpty(CombineOr))
			{
				return value1 || value2;
			}
			else if (!string.IsNullOrEmpty(CombineAnd))
			{
				return value1 && value2;
			}

			return value1;
		}
    }
}
