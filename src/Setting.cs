/*
 * Loads an encrypted XML resource once, decrypts it with Zml.LoadZml and builds a tree of Node
 * objects keyed by element name. Slash-separated paths are then looked up in that tree and
 * returned as a string, int or bool. The instance is created on first access, and Clear drops it
 * so the next access reloads and reparses the resource.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class Setting
{
	// Singleton instance.
	protected static Setting _instance = null;
	public static Setting instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Setting();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Only drops the cached tree; nothing is reloaded until instance is read again.
	/// </summary>
	public static void Clear()
	{
		_instance = null;
	}

	protected Node _root = new Node();

	private Setting()
	{
		string xmlString;

		TextAsset asset = Resources.Load("Platform/buildinfo", typeof(TextAsset)) as TextAsset;
		xmlString = Zml.LoadZml(asset.bytes);

		using (StringReader textReader = new StringReader(xmlString))
		using (XmlReader reader = XmlReader.Create(textReader))
		{
			_root.ParseXml(reader);
		}
	}

	public string GetStringValue(string key)
	{
		// Keys must start with a slash: "/setting/version_name" splits into "", "setting",
		// "version_name". The loop skips index 0 and pushes from the end, so "setting" is on top
		// and is popped first.
		string[] names = key.Split('/');
		Stack address = new Stack();
		for (int i = names.Length - 1; i > 0; --i)
		{
			address.Push(names[i]);
		}
		return _root.GetValue(address);
	}

	public int GetIntValue(string key)
	{
		int val;
		// A missing path yields an empty string and a node without text yields null; in both cases
		// TryParse leaves val at 0.
		int.TryParse(GetStringValue(key), out val);
		return val;
	}
	
	public bool GetBoolValue(string key)
	{
		bool val;
		bool.TryParse(GetStringValue(key), out val);
		return val;
	}
	
	public class Node
	{
		protected string _value;

		protected Dictionary<string, Node> _nodes = new Dictionary<string, Node>();

		public Node()
		{
		}

		/// <summary>
		/// Reads until its own end element, and the recursion shares one reader, so each child
		/// consumes exactly its subtree. Text and CDATA overwrite _value, so the last one wins.
		/// </summary>
		public void ParseXml(XmlReader reader)
		{
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
				case XmlNodeType.Element:
					{
						Node newNode = new Node();
						// Sibling elements must have distinct names, since Add throws on a
						// repeated key.
						_nodes.Add(reader.Name, newNode);
						// An empty element (<name/>) has no end element to stop its node.
						if (!reader.IsEmptyElement)
							newNode.ParseXml(reader);

						break;
					}
				case XmlNodeType.Text:
					{
						_value = reader.Value;
						break;
					}
				case XmlNodeType.CDATA:
					{
						_value = reader.Value;
						break;
					}
				case XmlNodeType.EndElement:
					return;
				}
			}
		}

		public string GetValue(Stack address)
		{
			if (address.Count == 0)
			{
				return _value;
			}
			else
			{
				string name = (string)address.Pop();
				Node node = null;
				if (_nodes.TryGetValue(name, out node))
				{
					return node.GetValue(address);
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public string ToDebugString(string nodeName, int tab = 0)
		{
			string str = string.Empty;
			for (int i = 0; i < tab; ++i)
			{
				str += "\t";
			}
			str += nodeName;
			str += " = ";
			str += _value;
			str += "\n";

			foreach (var pair in _nodes)
			{
				str += pair.Value.ToDebugString(pair.Key, tab + 1);
			}
			return str;
		}
	}
}
