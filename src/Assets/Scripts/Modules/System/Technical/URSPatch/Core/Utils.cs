/*
 * Computes MD5 checksums as 32-character lowercase hex strings, the form compared against the
 * patch checksums.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;


public class Utils
{
	public static string CalcMD5FromMemory(byte[] buffer)
	{
		try
		{
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] md5data = md5.ComputeHash(buffer);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < md5data.Length; ++i)
			{
				// "x2" writes each byte as two lowercase digits; for example, 10 becomes "0a".
				sb.Append(md5data[i].ToString("x2"));
			}
			return sb.ToString();
		}
		catch (Exception ex)
		{
			// Any hashing failure, such as a null buffer, is rethrown as a plain Exception that
			// carries the original message.
			throw new Exception("GetMD5FromMemory() fail,error:" + ex.Message);
		}
		
	}
	
	public static string CalcFileMD5(string path)
	{
		FileStream file = new FileStream(path, FileMode.Open);
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] retVal = md5.ComputeHash(file);
		file.Close();
		
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < retVal.Length; i++)
		{
			sb.Append(retVal[i].ToString("x2"));
		}
		return sb.ToString();
		
	}
	
}
