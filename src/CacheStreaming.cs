/*
 * Caches XML-serialized objects of type T back to back in one file under
 * Application.persistentDataPath. An in-memory list records each entry's offset, length and search
 * keys. PushObject appends at the sum of earlier lengths, and FindCachedObject reads back the
 * first entry sharing a key with the query. The file stays open with FileShare.None until
 * DestroyCache or the finalizer deletes it, and the index lives only in memory.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization ;
using System.Collections.Generic;
using UnityEngine;


public class CacheStreaming<T> {
	private const string SECRET_KEY = "SECRET_KEY_PLACEHOLDER" ;
	
	public class CachedInfo
	{
		public int offset ;
		public int length ;
		public string[] searchIndex ;
	
		public CachedInfo() {}
		
		public CachedInfo(string[] search) { searchIndex = search ; }
	}
	
	private string _pathName = string.Empty;
	private string _cache_id ;
	protected T _cacheObj ;
	protected List<CachedInfo> _cachedInfoList ;
	protected FileStream _fileStream ;

	public CacheStreaming(string cache_id)
	{
		cache_id = cache_id ;
		_pathName = Application.persistentDataPath + "/" + cache_id;
		_cachedInfoList = new List<CachedInfo>() ;
		
		_fileStream = new FileStream(_pathName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None) ;
	}
	
	/// <summary>
	/// The finalizer closes and deletes the file, so cached data does not outlive the object. A cache
	/// whose constructor failed holds no file, and leaves the file alone.
	/// </summary>
	~CacheStreaming()
	{
		if(null != _fileStream)
			DestroyCache() ;
	}
		
	public void PushObject(T _obj, string searchIndex) { PushObject(_obj, new string[] { searchIndex }) ; }
	
	public void PushObject(T _obj, string[] searchIndex)
	{
		byte[] data = Serializer(_obj) ;
				
		CachedInfo cachedInfo = new CachedInfo(searchIndex) ;
		// Entries sit contiguously in push order: after entries of 120 and 80 bytes, the new one
		// starts at offset 200.
		cachedInfo.offset	= CalcCachedOffset() ;
		cachedInfo.length = data.Length ;
		
		_cachedInfoList.Add(cachedInfo) ;
		
		_fileStream.Seek(cachedInfo.offset, SeekOrigin.Begin) ;
		_fileStream.Write(data, 0, cachedInfo.length) ;
		_fileStream.Flush() ;
	}

	private int CalcCachedOffset()
	{
		int offset = 0 ;
		foreach(CachedInfo storedData in _cachedInfoList) 
			offset += storedData.length ;
		return offset ;
	}
		
	public T FindCachedObject(string searchIndex) { return FindCachedObject(new string[] {searchIndex}) ; }
	
	public T FindCachedObject(string[] searchIndex)
	{		
		// Picks the first entry, in push order, that shares any key with the query: an entry
		// stored under {"a","b"} is found by {"b","c"}.
		CachedInfo targetInfo = _cachedInfoList.Find(delegate(CachedInfo comparer) 
			{ 
				for(int i=0 ; i<comparer.searchIndex.Length ; ++i)
					for(int j=0 ; j<searchIndex.Length ; ++j)
						if(comparer.searchIndex[i] == searchIndex[j])
							return true ;
				return false ;
			}) ;
	
		// When nothing matches, Find returns null and reading targetInfo.length throws, which the
		// catch turns into default(T).
		try
		{
			byte[] data = new byte[targetInfo.length] ;
			_fileStream.Seek(targetInfo.offset, SeekOrigin.Begin) ;
			_fileStream.Read(data, 0, targetInfo.length) ;
		 		 	
			return Deserializer(data) ;
		}
		catch(System.NullReferenceException)
		{
			return default(T) ;
		}
	}

	public void DestroyCache()
	{
		_fileStream.Close();
		File.Delete(_pathName) ;
	}
			
	private byte[] Serializer(T obj)
	{	
		using(MemoryStream ms = new MemoryStream())
		{
			using(StreamWriter sw = new StreamWriter(ms, Encoding.UTF8))
			{
				XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
				// An empty prefix and namespace stop the serializer from writing its default xsi
				// and xsd namespace declarations.
				ns.Add("","");
						
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				serializer.Serialize(sw, obj, ns);
					
				return ms.ToArray();
			}
		}
	}
	
	private T Deserializer(byte[] b)
	{
		try
		{
			object obj = null;
			// The bytes come from memory, but a deleted cache file still yields default(T), as do
			// XML errors caught below.
			if (!File.Exists(_pathName))
			{
				Debug.Log(string.Format("File({0}) does not exists", _pathName));
				return default(T);
			}

			using(MemoryStream instream = new MemoryStream(b))
			using(StreamReader reader = new StreamReader(instream, Encoding.UTF8))
			{
				XmlSerializer ser = new XmlSerializer(typeof(T));
				return (T)ser.Deserialize(reader) ;
			}
		}
		catch (System.Exception ex) //This file is corrupt or invalid.
		{
			Debug.Log(ex.ToString());
			return default(T);
		}
	}

}
