/*
 * Turns a CSV file into a Dictionary<int, T> of rows by reflection and serves int-keyed lookups
 * over the loaded tables. Get reads through the table's dataMap, so the first lookup loads that
 * whole table. FormatData is reached from R2ConfigBase.GetDataMap, which casts its result back to
 * the table's map.
 */
using System;
using System.Collections.Generic;

namespace OBRANOR.Config
{
    public class R2ConfigMgr : Singleton<R2ConfigMgr>
    {
        /// <summary>The row of an int-keyed table, null when the key is missing.</summary>
        public T Get<T>(int key) where T : R2ConfigBase<int, T>
        {
            return R2ConfigBase<int, T>.dataMap.Get(key);
        }

		public object FormatData<T>(string fileName)
        {
            return FormatCSVData<T>(fileName);
        }

        object FormatCSVData<T>(string fileName)
        {
            System.Diagnostics.Stopwatch time = new System.Diagnostics.Stopwatch();
            time.Start();
            UnityEngine.Debug.Log("star" + UnityEngine.Time.realtimeSinceStartup + "file:" + fileName);

            object dicObj = null;
			try
			{
				Type dicType = typeof(Dictionary<int, T>);
	            dicObj = dicType.GetConstructor(Type.EmptyTypes).Invoke(null);

	            Type t = typeof(T);
	            System.Reflection.PropertyInfo[] props = t.GetProperties();
	            // Runs once per CSV row. Each public property of T whose name matches a column is
	            // converted from the cell text to its type, and any property without a column gets
	            // StringUtils.GetDefaultValue.
	            CSVReaderMgr.CallBackFunction callBack = (node, index) =>
	            {
	                object obj = t.GetConstructor(Type.EmptyTypes).Invoke(null);

	                for (int i = 0; i < props.Length; i++)
	                {
	                    System.Reflection.PropertyInfo prop = props[i];
	                    if(node.dicNodeString.ContainsKey(prop.Name))
	                    {
		                    object value = Util.StringUtils.GetValue(node.dicNodeString[prop.Name], prop.PropertyType);
		                    prop.SetValue(obj, value, null);
		                }
		                else
		                {
		                	prop.SetValue(obj, Util.StringUtils.GetDefaultValue(prop.PropertyType), null);
		                }
	                }                
	            
					// Dictionary.Add throws on a repeated key, and called through reflection the
					// error arrives wrapped in a TargetInvocationException.
					dicType.GetMethod("Add").Invoke(dicObj, new object[] { Util.StringUtils.GetValue(index, typeof(int)), obj });
	            };
	            CSVReaderMgr.ReadCSV(fileName, callBack);
            }
            catch (Exception e)
            {
            	// Errors reaching this catch are logged, and the dictionary built so far is
            	// returned, or null if the failure came before it was created.
            	OBRANOR.Util.LoggerHelper.Error("FormatData Error: " + fileName + "  " + e.Message, true);
            }
            time.Stop();
            UnityEngine.Debug.Log("end" + UnityEngine.Time.realtimeSinceStartup + "file:" + fileName + "=" + time.ElapsedMilliseconds);
            return dicObj;
        }
    }
}
