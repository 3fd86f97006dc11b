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
		private XmlHelper(){}
	
		#region Unserialize
		// ***************************************

		internal static ObjectSpace ReadObjectSpace(String xmlFile, ObjectManager objMgr, SchemaInfo schema)
		{
			return ReadFilteredObjectSpace(xmlFile,objMgr,schema,null);
		}

		internal static ObjectSpace ReadFilteredObjectSpace(String xmlFile, ObjectManager objMgr, SchemaInfo schema, TableInfo tableInfo)
		{			
			ObjectSpace objsp = null;
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(xmlFile);
			XmlNode node1 = xmlDoc.ChildNodes[0];
			while(String.Compare(node1.Name,"ObjectSpace",true) != 0)
			{
				node1 = node1.NextSibling;
				if (node1 == null)
				{
					ThrowInvalidFormat();
				}
			}

			ObjectSpace rtnObjSpace = new ObjectSpace(schema);
			objsp = rtnObjSpace;
			for(int i = 0; i<node1.ChildNodes.Count; i++)
			{
				XmlNode node2 = node1.ChildNodes[i];
				if(String.Compare(node2.Name,"ObjectSet",true) != 0)
				{
					ThrowInvalidFormat();
				}

				TableInfo curTableInfo = schema.TableByAlias(node2.Attributes["Name"].Value);
				if (tableInfo==null || Object.Equals(tableInfo,curTableInfo))
				{
					if (curTableInfo == null)
					{
						ThrowInvalidFormat();
					}
				
					ObjectSet os = new ObjectSet(curTableInfo);
					rtnObjSpace.Add(os);
					for(int j = 0; j<node2.ChildNodes.Count; j++)
					{
						XmlNode node3 = node2.ChildNodes[j];
						if(String.Compare(node3.Name,"Object",true) != 0)
						{
							ThrowInvalidFormat();
						}
						IDataObject dobj = objMgr.CreateTableObject(curTableInfo);
						os.Add(dobj);
						for(int k = 0; k<node3.Attributes.Count; k++)
						{
							XmlNode node4 = node3.Attributes[k];

							DataField dataField = dobj.GetDataObject().Fields.FieldByAlias(node4.Name);
							if(dataField == null)
							{
								ThrowInvalidFormat();
							}
							DataType dataType = dataField.GetFieldInfo().GetDataType();
							if (node4.Value == null || node4.Value == string.Empty)
							{
								if (!dataField.GetFieldInfo().IsNullable)
								{
									ProcNullableField(dataType,dataField);
								}
								else
								{
									if (node4.Value == string.Empty && (dataType == DataType.String || dataType == DataType.Text || dataType == DataType.Binary || dataType == DataType.Blob))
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
										dataField.Value = Boolean.Parse(node4.Value);
									}
									catch
									{
										dataField.Value = false;
									}
								}
								else if(dataType == DataType.Binary || dataType == DataType.Blob)
								{
									dataField.Value = Convert.FromBase64String(node4.Value);
								}
								else if(dataType == DataType.Guid)
								{
									dataField.Value = new Guid(node4.Value);
								}
								else
								{
									dataField.Value = node4.Value;
								}
							}
						}
					}
				}
			}
			return objsp;
		}

		private static void ProcNullableField(DataType dataType,DataField dataField)
		{
			switch(dataType)
			{
				case DataType.Binary:
				case DataType.Blob:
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
			ObjectSpace objectSpace = ReadFilteredObjectSpace(xmlFile,objectManager,tableInfo.GetOwner(),tableInfo);

			int num = objectSpace.Count;
			if(num==0)
			{
				return new ObjectSet(tableInfo);
			}
			else
			{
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
			XmlNode n1 = xmlDoc.CreateElement("ObjectSpace");
			xmlDoc.AppendChild(n1);

			int num1 = objectSpace.Count;
			for(int i = 0; i<num1; i++)
			{
				ObjectSet objectSet = objectSpace[i];
				if (objectSet.Count>0||objectSet.GetTableInfo() != null)
				{
					XmlNode n2 = n1.AppendChild(xmlDoc.CreateElement("ObjectSet"));
					if(objectSet.GetTableInfo() != null)
					{
						n2.Attributes.Append(xmlDoc.CreateAttribute("Name")).Value = objectSet.GetTableInfo().GetAlias();
					}
				
					int num2 = objectSet.Count;
					for(int j = 0;j<num2;j++)
					{
						IDataObject dataObject = objectSet.GetItemAt(j);
						if(j==0)
						{
							n2.Attributes.Append(xmlDoc.CreateAttribute("Name")).Value = dataObject.GetDataObject().INFO.GetAlias();
						}

						XmlNode n3 = n2.AppendChild(xmlDoc.CreateElement("Object"));
						int num3 = dataObject.GetDataObject().Fields.Count;
						for(int k = 0; k<num3; k++)
						{
							DataField dataField = dataObject.GetDataObject().Fields[k];
							if (!dataField.IsLazyLoad)
							{
								if (dataField.GetFieldInfo().GetDataType() == DataType.Binary || dataField.GetFieldInfo().GetDataType() == DataType.Blob)
								{
									n3.Attributes.Append(xmlDoc.CreateAttribute(dataField.GetFieldInfo().GetAlias())).Value = dataField.ValueString;
								}
								else
								{
									n3.Attributes.Append(xmlDoc.CreateAttribute(dataField.GetFieldInfo().GetAlias())).Value = dataField.ValueString;
								}
							}
						}
					}
				}
			}
			
			xml = xmlDoc.OuterXml;
			if(xmlFile!=string.Empty)
			{
				xmlDoc.Save(xmlFile);
			}

			return xml;
		}

		internal static void ThrowInvalidFormat()
		{
			throw new Exception("Bad XML file format or XML file not match the present schema.");
		}
		// ***************************************
		#endregion
	}
}
