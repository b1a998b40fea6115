/*
 * Saves objects to files under Application.persistentDataPath and loads them back. SaveLocalData
 * serializes with BinaryFormatter, optionally encrypts, then writes the bytes; LoadLocalData
 * reads, optionally decrypts, then deserializes, the same steps in reverse. A file must be loaded
 * with the same type and the same _isCrypt value it was saved with. Encryption and decryption each
 * build their cipher from GetCryptInstance, so both sides use the same key, IV, CBC mode and PKCS7
 * padding. IsExistFile and DeleteLocalData work on the same base folder.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;


public static class LocalSaveData
{
    private static string LOCAL_DATA_PATH = string.Empty;
    private static readonly string LOCAL_DATA_EDITOR_PATH = string.Empty;

    static LocalSaveData()
    {
        // Runs once before the class is first used, so every path below is relative to Unity's
        // persistent data folder.
        LOCAL_DATA_PATH = Application.persistentDataPath;
    }

    /// <summary>
    /// 指定のパスにシリアライズしたデータの保存
    /// </summary>
    public static void SaveLocalData<T>( T _obj, bool _isCrypt, string _saveDataPath )
    {
        // A mismatch, such as T being a base type of the object, is only logged; the object is
        // still saved.
        if ( typeof( T ) != _obj.GetType() )
        {
            Debug.LogError( "指定のタイプと保存しようとしているタイプに差異があります" );
        }

        byte[] serialized = SerializeLocalData( _obj );
        byte[] encrypted;

        if ( _isCrypt )
        {
            EncryptLocalDataAes( serialized, out encrypted );
        }
        else
        {
            encrypted = serialized;
        }

        //保存
        File.WriteAllBytes( Path.Combine( LOCAL_DATA_PATH, _saveDataPath ), encrypted );
    }

   /// <summary>
   /// 指定のパスにあるシリアライズしたデータの読み込み
   /// </summary>
    public static T LoadLocalData<T>( bool _isCrypt, string _saveDataPath )
    {
        //パスの結合
        string path = Path.Combine( LOCAL_DATA_PATH, _saveDataPath );

        //ファイルがなかったらnullを返す
        if ( !File.Exists( path ) )
        {
            // A missing file yields default(T), which is null for reference types.
            return default( T );
        }

        //ファイルの読み込み
        byte[] loaded = File.ReadAllBytes( path );

        byte[] decrypted;
        // The flag must match the one used when saving, or the bytes handed to the deserializer
        // will not be the saved form.
        if ( _isCrypt )
        {
            DecryptLocalDataAes( loaded, out decrypted );
        }
        else
        {
            decrypted = loaded;
        }

        return DeserializeLocalData<T>( decrypted );
    }

    public static bool IsExistFile( string _fileName )
    {
        //パスの結合
        string path = Path.Combine( LOCAL_DATA_PATH, _fileName );

        if ( File.Exists( path ) )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// オブジェクトをシリアライズしたものをバイト配列で取得
    /// </summary>
    private static byte[] SerializeLocalData<T>( T obj )
    {
        byte[] serialized;

        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        formatter.Serialize( stream, obj );
        // ToArray copies only the bytes written, not the stream's whole internal buffer.
        serialized = stream.ToArray();
        stream.Close();

        return serialized;
    }

    private static T DeserializeLocalData<T>( byte[] _bytes )
    {
        T obj;

        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream( _bytes );
        // The cast throws InvalidCastException when the stored object is not a T.
        obj = ( T )formatter.Deserialize( stream );

        return obj;
    }

    /// <summary>
    /// バイト配列を暗号化する
    /// </summary>
    /// <param name="_src"></param>暗号化元の配列
    /// <param name="_dst"></param>暗号化後の配列
    private static void EncryptLocalDataAes( byte[] _src, out byte[] _dst )
    {
        // An out parameter must be assigned on every return path; this value is overwritten below.
        _dst = null;
        using ( RijndaelManaged rijndaelManaged = GetCryptInstance() )
        {
            using ( ICryptoTransform transform = rijndaelManaged.CreateEncryptor() )
            {
                using ( MemoryStream dst = new MemoryStream() )
                {
                    using ( CryptoStream cryptoStream = new CryptoStream( dst, transform, CryptoStreamMode.Write ) )
                    {
                        //_srcからCryptoStreamに書き込んで暗号化し、dstに書き込み
                        cryptoStream.Write( _src, 0, _src.Length );
                        // Writes the last block with its PKCS7 padding; without this call dst
                        // would lack the final block. Example: 20 input bytes give 32 output
                        // bytes, and 32 input bytes give 48.
                        cryptoStream.FlushFinalBlock();

                        //暗号化された配列を取得する
                        _dst = dst.ToArray();
                    }
                }
            }
        }
    }

    /// <summary>
    /// バイト配列の復号化を行う
    /// </summary>
    /// <param name="_src"></param>暗号化された配列
    /// <param name="_dst"></param>復号化された配列
    private static void DecryptLocalDataAes( byte[] _src, out byte[] _dst )
    {
        // Sized to the ciphertext length, which under PKCS7 is never less than the plaintext
        // length. Reading stops at the end of the stream without throwing, and any remaining bytes
        // stay zero.
        _dst = new byte[_src.Length];

        using ( RijndaelManaged rijndaelManaged = GetCryptInstance() )
        {
            using ( ICryptoTransform transform = rijndaelManaged.CreateDecryptor() )
            {
                using ( MemoryStream src = new MemoryStream( _src ) )
                {
                    //cryptoStreamに暗号化された配列を送る
                    using ( CryptoStream cryptoStream = new CryptoStream( src, transform, CryptoStreamMode.Read ) )
                    {
                        //復号化
                        cryptoStream.ReadAtLeast( _dst, _dst.Length, false );
                    }
                }
            }
        }
    }

    /// <summary>
    /// 暗号化するデータを作る場所
    /// </summary>
    private static RijndaelManaged GetCryptInstance()
    {
        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.Padding = PaddingMode.PKCS7;      //パディングモードの指定
        rijndaelManaged.Mode = CipherMode.CBC;            //暗号化モードの指定
        // A 256-bit key with a 128-bit block gives AES parameters, so the key bytes must total 32
        // and the IV bytes 16.
        rijndaelManaged.KeySize = 256;                   　//データの鍵の指定
        rijndaelManaged.BlockSize = 128;                　 //データのブロックの指定

        //鍵を使って暗号化し、同一鍵を使って復号化を行うのが共通鍵暗号方式
        //ここで復号化するために使うCBCに必要なIVの値を作成
        rijndaelManaged.Key = Encoding.UTF8.GetBytes( "YOUR_32_BYTE_ENCRYPTION_KEY_HERE" );
        rijndaelManaged.IV = Encoding.UTF8.GetBytes( "1234567890123456" );

        // Returned undisposed; both callers dispose it with using.
        return rijndaelManaged;
    }

    /// <summary>
    /// 指定されたファイル名のセーブデータを削除する
    /// </summary>
    public static void DeleteLocalData( string _dataPath )
    {
        //パスの結合
        string path = Path.Combine( LOCAL_DATA_PATH, _dataPath );

        // Deleting a file that does not exist does nothing.
        if ( File.Exists( path ) )
        {
            File.Delete( path );
        }

        return;
    }
}
