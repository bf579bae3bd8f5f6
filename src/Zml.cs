/*
 * Converts settings XML to and from a DES-encrypted form. XmlToZml and ZmlToXml work file to file,
 * LoadZml decrypts an in-memory buffer (as Setting does with its resource), and LoadXml reads
 * plain text. Every crypto path uses the ASCII bytes of secretKey as both key and IV, so data
 * encrypted by one path decrypts only with the same key in the others.
 */
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

public static class Zml
{
    /// <summary>
    /// DES needs an 8-byte key and IV, so this must be exactly 8 ASCII characters or setting Key
    /// throws.
    /// </summary>
    public static readonly string secretKey = "CHANGEME";

    public static void XmlToZml(string xmlFilePath, string zmlFilePath)
    {
        DESCryptoServiceProvider cryptProvider = new DESCryptoServiceProvider();

		cryptProvider.Key = Encoding.ASCII.GetBytes(secretKey);
		cryptProvider.IV = Encoding.ASCII.GetBytes(secretKey);

		FileStream xmlFile = File.Open(xmlFilePath, FileMode.Open);
		FileStream zmlFile = File.Open(zmlFilePath, FileMode.Create);

		// DESCryptoServiceProvider defaults to CBC with PKCS7 padding, so the output is the input
		// rounded up to the next 8-byte block; a 13-byte file encrypts to 16 bytes.
		CryptoStream cryptStream = new CryptoStream(zmlFile, cryptProvider.CreateEncryptor(), CryptoStreamMode.Write);

		byte[] fileData = new byte[xmlFile.Length];
		xmlFile.Read(fileData, 0, fileData.Length);

		cryptStream.Write(fileData, 0, fileData.Length);

		// Closing the crypto stream first writes the final padded block, so it must come before
		// zmlFile is closed.
		cryptStream.Close();
		xmlFile.Close();
		zmlFile.Close();
	}

	public static void ZmlToXml(string xmlFilePath, string zmlFilePath)
	{
		DESCryptoServiceProvider cryptProvider = new DESCryptoServiceProvider();

		cryptProvider.Key = Encoding.ASCII.GetBytes(secretKey);
		cryptProvider.IV = Encoding.ASCII.GetBytes(secretKey);

		FileStream zmlFile = File.Open(zmlFilePath, FileMode.Open);
		FileStream xmlFile = File.Open(xmlFilePath, FileMode.Create);

		// A wrong key or truncated input can surface as a CryptographicException while the text is
		// read.
		CryptoStream cryptStream = new CryptoStream(zmlFile, cryptProvider.CreateDecryptor(), CryptoStreamMode.Read);

		StreamReader reader = new StreamReader(cryptStream);
		StreamWriter writer = new StreamWriter(xmlFile);
		writer.Write(reader.ReadToEnd());
		writer.Close();

		reader.Close();
		cryptStream.Close();
		xmlFile.Close();
		zmlFile.Close();
	}

	public static string LoadXml(string xmlFilePath)
	{
		FileStream xmlFile = File.Open(xmlFilePath, FileMode.Open);
		StreamReader reader = new StreamReader(xmlFile);
		string xmlString = reader.ReadToEnd();
		reader.Close();
		xmlFile.Close();

		return xmlString;
	}

	public static string LoadZml(byte[] zmlDatas)
	{
		DESCryptoServiceProvider cryptProvider = new DESCryptoServiceProvider();

		cryptProvider.Key = Encoding.ASCII.GetBytes(secretKey);
		cryptProvider.IV = Encoding.ASCII.GetBytes(secretKey);

		MemoryStream zmlFile = new MemoryStream(zmlDatas);

		CryptoStream cryptStream = new CryptoStream(zmlFile, cryptProvider.CreateDecryptor(), CryptoStreamMode.Read);

		StreamReader reader = new StreamReader(cryptStream);
		// StreamReader decodes the decrypted bytes as UTF-8 by default.
		string xmlString = reader.ReadToEnd();
		reader.Close();
		cryptStream.Close();
		zmlFile.Close();

		return xmlString;
	}
}
