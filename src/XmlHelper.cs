/*
 * Converts object sets to and from an XML layout: an ObjectSpace root, ObjectSet children named by
 * table alias, and Object elements with one attribute for each field alias. Reading walks that
 * tree and creates each object through the ObjectManager. It adds the object to its set before
 * filling the fields, turns empty attributes into type defaults, and decodes Bool, Base64 binary
 * and Guid text. Writing builds the same tree from each field's ValueString, leaves out lazy-load
 * fields and can also save the document to a file. Any element or attribute that does not fit the
 * layout or the schema ends in ThrowInvalidFormat.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;

namespace Galdezo.NObject
{
	/// <summary>
	/// NObject框架的XML帮助类
	/// </summary>
	public class XmlHelper
	{
		/// <summary>
		/// Has only static members; the private constructor keeps it from being created.
		/// </summary>
		private XmlHelper(){}
	
		#region Unserialize
		// ***************************************

		internal static ObjectSpace ReadObjectSpace(String xmlFile, ObjectManager objMgr, SchemaInfo schema)
		{
			return ReadFilteredObjectSpace(xmlFile,objMgr,schema,null);
		}

		internal static ObjectSpace ReadFilteredObjectSpace(String xmlFile, ObjectManager objMgr, SchemaInfo schema, TableInfo tableInfo)
		{			
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, loading does not fetch external resources that the file refers to.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlFile);
			// The root is found by name, ignoring case, among the top-level nodes, so a leading
			// declaration is skipped; a document without an ObjectSpace root throws.
			XmlNode spaceNode = xmlDoc.ChildNodes[0];
			while(String.Compare(spaceNode.Name,"ObjectSpace",true) != 0)
			{
				spaceNode = spaceNode.NextSibling;
				if (spaceNode == null)
				{
					ThrowInvalidFormat();
				}
			}

			ObjectSpace rtnObjSpace = new ObjectSpace(schema);
			// Every child of the root must be an ObjectSet element; any other node, a comment
			// included, throws.
			for(int i = 0; i<spaceNode.ChildNodes.Count; i++)
			{
				XmlNode setNode = spaceNode.ChildNodes[i];
				if(String.Compare(setNode.Name,"ObjectSet",true) != 0)
				{
					ThrowInvalidFormat();
				}

				TableInfo curTableInfo = schema.TableByAlias(setNode.Attributes["Name"].Value);
				// With a table filter, sets of other tables are skipped and their aliases are not
				// checked. Without a filter, an alias that is not in the schema throws.
				if (tableInfo==null || Object.Equals(tableInfo,curTableInfo))
				{
					if (curTableInfo == null)
					{
						ThrowInvalidFormat();
					}
				
					ObjectSet os = new ObjectSet(curTableInfo);
					rtnObjSpace.Add(os);
					for(int j = 0; j<setNode.ChildNodes.Count; j++)
					{
						XmlNode objectNode = setNode.ChildNodes[j];
						if(String.Compare(objectNode.Name,"Object",true) != 0)
						{
							ThrowInvalidFormat();
						}
						// The object is added to its set before its fields are filled; a field
						// with no attribute keeps whatever the ObjectManager gave it.
						IDataObject dobj = objMgr.CreateTableObject(curTableInfo);
						os.Add(dobj);
						for(int k = 0; k<objectNode.Attributes.Count; k++)
						{
							XmlNode attribute = objectNode.Attributes[k];

							DataField dataField = dobj.GetDataObject().Fields.FieldByAlias(attribute.Name);
							if(dataField == null)
							{
								ThrowInvalidFormat();
							}
							DataType dataType = dataField.GetFieldInfo().GetDataType();
							// An empty attribute on a non-nullable field gets its type default. On
							// a nullable field, only String, Text, Binary and Blob get one (an
							// empty string or an empty byte array); other types are left
							// unchanged.
							if (attribute.Value == null || attribute.Value == string.Empty)
							{
								if (!dataField.GetFieldInfo().IsNullable)
								{
									ProcNullableField(dataType,dataField);
								}
								else
								{
									if (attribute.Value == string.Empty && (dataType == DataType.String || dataType == DataType.Text || dataType == DataType.Binary || dataType == DataType.Blob))
									{
										ProcNullableField(dataType,dataField);
									}
								}
							}
							else
							{
								if(dataType == DataType.Bool)
								{
									try
									{
										// A Bool that does not parse, e.g. "yes", is read as false
										// instead of failing.
										dataField.Value = Boolean.Parse(attribute.Value);
									}
									catch
									{
										dataField.Value = false;
									}
								}
								else if(dataType == DataType.Binary || dataType == DataType.Blob)
								{
									dataField.Value = Convert.FromBase64String(attribute.Value);
								}
								else if(dataType == DataType.Guid)
								{
									dataField.Value = new Guid(attribute.Value);
								}
								else
								{
									// Every other type is given the attribute text as a string.
									dataField.Value = attribute.Value;
								}
							}
						}
					}
				}
			}
			return rtnObjSpace;
		}

		/// <summary>
		/// Fills a field that has no value with a default for its type; String and Text fall to the
		/// default branch and get an empty string.
		/// </summary>
		private static void ProcNullableField(DataType dataType,DataField dataField)
		{
			switch(dataType)
			{
				case DataType.Binary:
				case DataType.Blob:
					// The ASCII bytes of an empty string make a zero-length array.
					ASCIIEncoding ascii = new ASCIIEncoding();
					dataField.Value = ascii.GetBytes(String.Empty);
					break;
				case DataType.Bool:
					dataField.Value = false;
					break;
				case DataType.DateTime:
					dataField.Value = DateTime.MinValue;
					break;
				case DataType.Int16:
				case DataType.Int32:
				case DataType.Int64:
				case DataType.Float:
				case DataType.Double:
				case DataType.Decimal:
					// A boxed Int32 zero for every numeric type, Float, Double and Decimal
					// included.
					dataField.Value = 0;
					break;
				case DataType.Guid:
					dataField.Value = new Guid();
					break;
				default:
					dataField.Value = String.Empty;
					break;
			}
		}

		/// <summary>
		/// 只读取单个表的ObjectSet对象(标准XML格式)
		/// </summary>
		/// <param name="xmlFile">要反序列化的XML文件</param>
		/// <param name="objectManager">创建对象时使用的对象管理器</param>
		/// <param name="tableInfo">要读取的表名</param>
		/// <returns>ObjectSet</returns>
		public static ObjectSet Unserialize(String xmlFile, ObjectManager objectManager, TableInfo tableInfo)
		{
			// The filter is this table, so only its sets are read, using the schema that owns the
			// table.
			ObjectSpace objectSpace = ReadFilteredObjectSpace(xmlFile,objectManager,tableInfo.GetOwner(),tableInfo);

			if(objectSpace.Count==0)
			{
				return new ObjectSet(tableInfo);
			}
			else
			{
				// If the file holds several sets with this alias, only the first one is returned,
				// as a clone.
				return objectSpace[0].Clone();
			}
		}

		/// <summary>
		/// 只读取多个表的ObjectSpace对象(标准XML格式)
		/// </summary>
		/// <param name="xmlFile">要反序列化的XML文件</param>
		/// <param name="objectManager">创建对象时使用的对象管理器</param>
		/// <param name="schemaInfo">模式名称</param>
		/// <returns>ObjectSpace</returns>
		public static ObjectSpace Unserialize(String xmlFile, ObjectManager objectManager, SchemaInfo schemaInfo)
		{
			return ReadFilteredObjectSpace(xmlFile, objectManager, schemaInfo,null);
		}
		// ***************************************
		#endregion
		
		#region Serialize
		// ***************************************

		/// <summary>
		/// 把ObjectSet序列化成标准XML格式
		/// </summary>
		/// <param name="objectSet">要序列化的对象集</param>
		/// <returns>对象集的XML字符串表现</returns>
		public static string Serialize(ObjectSet objectSet)
		{
			return Serialize(objectSet,string.Empty);
		}

		/// <summary>
		/// 把ObjectSet序列化成标准XML格式
		/// </summary>
		/// <param name="objectSet">要序列化的对象集</param>
		/// <param name="xmlFile">保存到此XML文件中</param>
		/// <returns>对象集的XML字符串表现</returns>
		public static string Serialize(ObjectSet objectSet, string xmlFile)
		{
			// A single set is wrapped in a space of its table's schema, so both overloads write
			// the same layout.
			ObjectSpace objectSpace = new ObjectSpace(objectSet.GetTableInfo().GetOwner());
			objectSpace.Add(objectSet);
			return Serialize(objectSpace,xmlFile);
		}

		/// <summary>
		/// 把ObjectSpace序列化成标准XML格式
		/// </summary>
		/// <param name="objectSpace">要序列化的对象集空间</param>
		/// <returns>对象集的XML字符串表现</returns>
		public static string Serialize(ObjectSpace objectSpace)
		{
			return Serialize(objectSpace,string.Empty);
		}

		/// <summary>
		/// 把ObjectSpace序列化成标准XML格式
		/// </summary>
		/// <param name="objectSpace">要序列化的对象集空间</param>
		/// <param name="xmlFile">保存到此XML文件中</param>
		/// <returns>对象集的XML字符串表现</returns>
		public static string Serialize(ObjectSpace objectSpace, string xmlFile)
		{
			string xml = string.Empty;

			XmlDocument xmlDoc = new XmlDocument();
			XmlNode spaceNode = xmlDoc.CreateElement("ObjectSpace");
			xmlDoc.AppendChild(spaceNode);

			int setCount = objectSpace.Count;
			for(int i = 0; i<setCount; i++)
			{
				ObjectSet objectSet = objectSpace[i];
				// A set is written when it has objects or table info; an empty set with table info
				// still gives an empty ObjectSet element.
				if (objectSet.Count>0||objectSet.GetTableInfo() != null)
				{
					XmlNode setNode = spaceNode.AppendChild(xmlDoc.CreateElement("ObjectSet"));
					if(objectSet.GetTableInfo() != null)
					{
						setNode.Attributes.Append(xmlDoc.CreateAttribute("Name")).Value = objectSet.GetTableInfo().GetAlias();
					}
				
					int objectCount = objectSet.Count;
					for(int j = 0;j<objectCount;j++)
					{
						IDataObject dataObject = objectSet.GetItemAt(j);
						if(j==0)
						{
							// The first object's table alias is appended as Name.
							// XmlAttributeCollection.Append replaces an attribute with the same
							// name, so this alias wins over the set's own.
							setNode.Attributes.Append(xmlDoc.CreateAttribute("Name")).Value = dataObject.GetDataObject().INFO.GetAlias();
						}

						XmlNode objectNode = setNode.AppendChild(xmlDoc.CreateElement("Object"));
						int fieldCount = dataObject.GetDataObject().Fields.Count;
						for(int k = 0; k<fieldCount; k++)
						{
							DataField dataField = dataObject.GetDataObject().Fields[k];
							// Lazy-load fields are left out, and reading such a file leaves them
							// untouched in the created objects.
							if (!dataField.IsLazyLoad)
							{
								if (dataField.GetFieldInfo().GetDataType() == DataType.Binary || dataField.GetFieldInfo().GetDataType() == DataType.Blob)
								{
									// The reader decodes Binary and Blob attributes as Base64, so
									// for a round trip the ValueString of those fields has to be
									// Base64 text.
									objectNode.Attributes.Append(xmlDoc.CreateAttribute(dataField.GetFieldInfo().GetAlias())).Value = dataField.ValueString;
								}
								else
								{
									objectNode.Attributes.Append(xmlDoc.CreateAttribute(dataField.GetFieldInfo().GetAlias())).Value = dataField.ValueString;
								}
							}
						}
					}
				}
			}
			
			// The text is taken before any save and is returned whether or not a file was named.
			xml = xmlDoc.OuterXml;
			// An empty file name means the document is only returned and not saved.
			if(xmlFile!=string.Empty)
			{
				xmlDoc.Save(xmlFile);
			}

			return xml;
		}

		internal static void ThrowInvalidFormat()
		{
			// A plain Exception with the same message for every layout or schema mismatch.
			throw new Exception("Bad XML file format or XML file not match the present schema.");
		}
		// ***************************************
		#endregion
	}
}
