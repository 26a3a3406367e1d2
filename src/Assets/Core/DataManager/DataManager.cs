/*
 * Loads a binary table of records into a dictionary keyed by each record's own key, then serves
 * lookups by key. Load decodes one T after another from a single asset until the stream ends, so
 * records must lie back to back.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Core.DataManager
{
    public class DataManager<T>
        where T: DataBase
	{
        public DataManager()
        {
            
        }

        private Dictionary<object, T> _data = new Dictionary<object, T>();
        public Dictionary<object, T> Data
        {
            get
            {
                return _data;
            }
        }
		
		public void Load (string dataFile)
		{
            _data.Clear();

			TextAsset asset = ResourceMgr.Load(dataFile) as TextAsset;
			MemoryStream ms = new MemoryStream (asset.bytes);
            
        	T obj;
            Type type = typeof(T);
            // Finds the parameterless constructor even when it is not public, so record types may
            // hide it.
            var ctor = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, new Type[] { }, new System.Reflection.ParameterModifier[] { });

			while(ms.ReadByte() != -1) {
                obj = (T)ctor.Invoke(new object[] { });
				// ReadByte only probes for end of stream; stepping back one byte lets Decode start
				// at the record's first byte.
				ms.Seek (-1, SeekOrigin.Current);
				obj.Decode (ms);
				
				// On a duplicate key the first record is kept and the later one is only logged.
				if(_data.ContainsKey (obj.Key ())) {
					Debug.LogError("Same key (" + obj.Key () + ") already existed in file: " + dataFile);
				} else {
					_data.Add (obj.Key (), obj);
				}
			}
		}
		
		public DataBase GetData (short key)
		{
            if (_data.ContainsKey(key))
			    return  _data[key];
		
            return null;
        }
		
		public void  GetKeyList (ref List<object> keyList)
		{
			// A non-null list passed in is left untouched; only a null one is replaced by a copy
			// of the keys.
			if (keyList == null) {
				keyList = new List<object>(_data.Keys);  
			}
		}
		public int GetDataCount()
		{
			return  _data.Count;
		}
	}
}
