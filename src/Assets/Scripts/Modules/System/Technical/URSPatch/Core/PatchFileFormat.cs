/*
 * Describes the patch header: a version, plus a list of entries giving each packed file's name,
 * MD5, byte length and offset into the content area after the header. It is written and read with
 * BinaryFormatter. Reading goes through a binder that lets only the header's own types, string and
 * int through.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


[System.Serializable]
public class PatchFileFormat
{
    [System.Serializable]
	public class PatchFileInfo
	{
		/// <summary>
		/// Counted from the start of the content area, not from the start of the patch file.
		/// </summary>
		public int   offset = 0;
		public int   length = 0;
		public string name = string.Empty;
		public string md5 = string.Empty;
	}

	public string version;
	public List<PatchFileInfo> files = new List<PatchFileInfo>();

    public static byte[] Serialize(PatchFileFormat format)
    {
        MemoryStream ms = new MemoryStream(); //创建流 
        BinaryFormatter bFormat = new BinaryFormatter();
        bFormat.Serialize(ms, format); //将对象序列化 
        byte[] t = ms.ToArray();
        return t;
    }

    public static PatchFileFormat DeSerialize( byte[] bytes)
    { 
        MemoryStream ms = new MemoryStream(bytes); //创建流 
        BinaryFormatter bFormat = new BinaryFormatter();
        bFormat.Binder = new PatchFileBinder();
        PatchFileFormat tt = (PatchFileFormat)bFormat.Deserialize(ms); //将对象反序列化 
        return tt;
    }

    //只允许补丁包头中出现的类型
    private sealed class PatchFileBinder : SerializationBinder
    {
        /// <summary>
        /// Tries the assembly-qualified name first, then the bare name. Arrays are checked by their
        /// element type, so PatchFileInfo[] passes. Any other type, or a name that does not
        /// resolve, throws SerializationException and aborts DeSerialize.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null)
            {
                type = Type.GetType(typeName);
            }

            Type checkType = (type != null && type.IsArray) ? type.GetElementType() : type;
            if (checkType == typeof(PatchFileFormat) ||
                checkType == typeof(PatchFileInfo) ||
                checkType == typeof(List<PatchFileInfo>) ||
                checkType == typeof(string) ||
                checkType == typeof(int))
            {
                return type;
            }

            throw new SerializationException("Unexpected type in patch file: " + typeName);
        }
    }
}
