/*
 * Converts the custom vector and quaternion types to and from semicolon-separated text, flattens
 * reflected record objects into readable lines, and copies marshalable structs to and from byte
 * arrays. It also holds a user-profile record that caches a thumbnail on disk, keyed by a stored
 * revision, plus two small UI components. ParseUtil.Print walks a type's static "finfo" descriptor
 * array, collecting simple fields into a pending composition list and flushing it into completed
 * lines whenever a struct or array field appears. PHUserData.DownloadProfile fills the identity
 * fields first, because the revision and file keys derive from them, and downloads only when the
 * URL's "r" parameter differs from the stored one.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System;
using System.Runtime.InteropServices;

namespace CalviLor
{
    /// <summary>
    /// Static helpers only; nothing here keeps state between calls.
    /// </summary>
    public class ParseUtil
    {
        // vector ------------------------------------------------
        public static string Vector2ToString(object o)
        {
            // A null input gives null; any other object must box a vector2 or the cast throws. For
            // example, x=1.5 and y=2 give "1.5;2" under the current culture's number format.
            if (o == null)
            {
                return null;
            }
            vector2 value = (vector2)o;
            return string.Format("{0};{1}", value._x, value._y);
        }

        /// <summary>
        /// Splits on ';' and parses the first two parts with the current culture, so "1.5;2" gives
        /// _x=1.5 and _y=2. Extra parts are ignored, and fewer than two parts throw an index
        /// exception.
        /// </summary>
        public static vector2 StringToVector2(string s)
        {
            string[] splitedString = s.Split(new Char[] { ';' });
            return new vector2() { _x = System.Convert.ToSingle(splitedString[0]), _y = System.Convert.ToSingle(splitedString[1]) };
        }

        // vector3 ------------------------------------------------
        public static string Vector3ToString(object o)
        {
            if (o == null)
            {
                return null;
            }
            vector3 value = (vector3)o;
            return string.Format("{0};{1};{2}", value._x, value._y, value._z);
        }

        /// <summary>
        /// Same as StringToVector2 but needs three parts, read in x;y;z order to match
        /// Vector3ToString.
        /// </summary>
        public static vector3 StringToVector3(string s)
        {
            string[] splitedString = s.Split(new Char[] { ';' });
            return new vector3() { _x = System.Convert.ToSingle(splitedString[0]), _y = System.Convert.ToSingle(splitedString[1]), _z = System.Convert.ToSingle(splitedString[2]) };
        }

        // quaternion ------------------------------------------------
        public static string QuaternionToString(object o)
        {
            if (o == null)
            {
                return null;
            }
            quaternion value = (quaternion)o;
            return string.Format("{0};{1};{2};{3}", value._x, value._y, value._z, value._w);
        }

        /// <summary>
        /// Needs four parts in x;y;z;w order, the order QuaternionToString writes.
        /// </summary>
        public static quaternion StringToQuaternion(string s)
        {
            string[] splitedString = s.Split(new Char[] { ';' });
            return new quaternion()
            {
                _x = System.Convert.ToSingle(splitedString[0]),
                _y = System.Convert.ToSingle(splitedString[1]),
                _z = System.Convert.ToSingle(splitedString[2]),
                _w = System.Convert.ToSingle(splitedString[3])
            };
        }

        /// <summary>
        /// Formats one array element as name[index](value) using the field's _array_data_type. For
        /// example, element 2 of field "hp" holding 7 gives "hp[2](7)". Vector kinds list their
        /// components separated by ';', and an element kind not listed here adds nothing.
        /// </summary>
        private static void printPrimitiveArray(object obj, field_info fi, int num, System.Collections.Generic.List<string> compositionLine)
        {
            switch (fi._array_data_type)
            {
                case data_type.TYPE_SINT8: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_SINT16: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_SINT32: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_SINT64: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_UINT8: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_UINT16: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_UINT32: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_UINT64: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;

                case data_type.TYPE_SINGLE: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_DOUBLE: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_STR8: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_STR16: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_WSTR8: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;
                case data_type.TYPE_WSTR16: compositionLine.Add(string.Format("{0}[{1}]({2})", fi._field.Name, num, obj)); break;

                case data_type.TYPE_VECTOR2:
                    {
                        // obj must box exactly this struct type; a failed cast propagates to the
                        // catch in Print.
                        var value = (vector2)obj;
                        compositionLine.Add(string.Format("{0}[{1}]({2};{3})", fi._field.Name, num, value._x, value._y));
                    }
                    break;
                case data_type.TYPE_VECTOR3:
                    {
                        var value = (vector3)obj;
                        compositionLine.Add(string.Format("{0}[{1}]({2};{3};{4})", fi._field.Name, num, value._x, value._y, value._z));
                    }
                    break;
                case data_type.TYPE_QUATERNION:
                    {
                        var value = (quaternion)obj;
                        compositionLine.Add(string.Format("{0}[{1}]({2};{3};{4};{5})", fi._field.Name, num, value._x, value._y, value._z, value._w));
                    }
                    break;
            }
        }

        /// <summary>
        /// Recursive worker: completedLine receives finished lines, and compositionLine holds
        /// fragments still pending at the current nesting level. The type must expose a static
        /// field named "finfo" of type field_info[]; this lookup sits outside the per-field try, so
        /// a type without it throws to the caller.
        /// </summary>
        public static void Print(object data, System.Collections.Generic.List<string> completedLine, System.Collections.Generic.List<string> compositionLine)
        {
            System.Type type = data.GetType();
            foreach (field_info f_info in (field_info[])type.GetField("finfo").GetValue(null))
            {
                try
                {
                    // Each field is read and printed inside its own try, so one failing field does
                    // not stop the remaining fields.
                    object obj = f_info._field.GetValue(data);
                    switch (f_info._data_type)
                    {
                        case data_type.TYPE_SINT8:
                        case data_type.TYPE_SINT16:
                        case data_type.TYPE_SINT32:
                        case data_type.TYPE_SINT64:
                        case data_type.TYPE_UINT8:
                        case data_type.TYPE_UINT16:
                        case data_type.TYPE_UINT32:
                        case data_type.TYPE_UINT64:
                            if (f_info._ref_type != null)
                            {
                                // An integer field with a _ref_type is shown as that enum's member
                                // name, for example "state(Idle)". A value with no named member
                                // makes GetName return null, which prints as "state()".
                                compositionLine.Add(string.Format("{0}({1})", f_info._field.Name, System.Enum.GetName(f_info._ref_type, obj)));
                            }
                            else
                            {
                                compositionLine.Add(string.Format("{0}({1})", f_info._field.Name, obj));
                            }
                            break;

                        case data_type.TYPE_SINGLE:
                        case data_type.TYPE_DOUBLE:
                        case data_type.TYPE_STR8:
                        case data_type.TYPE_STR16:
                        case data_type.TYPE_WSTR8:
                        case data_type.TYPE_WSTR16:
                            compositionLine.Add(string.Format("{0}({1})", f_info._field.Name, obj));
                            break;

                        case data_type.TYPE_VECTOR2:
                            {
                                var value = (vector2)obj;
                                compositionLine.Add(string.Format("{0}({1};{2})", f_info._field.Name, value._x, value._y));
                            }
                            break;
                        case data_type.TYPE_VECTOR3:
                            {
                                var value = (vector3)obj;
                                compositionLine.Add(string.Format("{0}({1};{2};{3})", f_info._field.Name, value._x, value._y, value._z));
                            }
                            break;
                        case data_type.TYPE_QUATERNION:
                            {
                                var value = (quaternion)obj;
                                compositionLine.Add(string.Format("{0}({1};{2};{3};{4})", f_info._field.Name, value._x, value._y, value._z, value._w));
                            }
                            break;

                        // struct ------------------------------------------------
                        case data_type.TYPE_STRUCT:     // struct
                            {
                                // dump composition to completedLine.
                                if (0 < compositionLine.Count)
                                {
                                    // Flushing before recursing keeps this level's earlier fields
                                    // on their own line, so they are not merged with the nested
                                    // struct's fields.
                                    completedLine.Add(string.Join(", ", compositionLine.ToArray()));
                                    compositionLine.Clear();
                                }

                                // dump struct to completedLine.
                                Print(obj, completedLine, compositionLine);
                                // The recursive call leaves the nested struct's trailing simple
                                // fields pending; they are wrapped as name{ ... }. Lines for
                                // deeper nesting were added during the recursion, so they come
                                // before this line. For fields a=1, pos{x=2}, b=3 the output is
                                // "a(1)", "pos{ x(2) }", and "b(3)" stays pending for the caller.
                                if (0 < compositionLine.Count)
                                {
                                    completedLine.Add(string.Format("{0}{{ {1} }}", f_info._field.Name, string.Join(", ", compositionLine.ToArray())));
                                    compositionLine.Clear();
                                }
                            }
                            break;

                        // array ------------------------------------------------
                        case data_type.TYPE_SARRAY:     // primitive array
                        // Both array kinds share this path; only _array_data_type decides between
                        // struct and primitive element handling.
                        case data_type.TYPE_DARRAY:     // struct array

                            // dump composition to completedLine.
                            if (0 < compositionLine.Count)
                            {
                                completedLine.Add(string.Join(", ", compositionLine.ToArray()));
                                compositionLine.Clear();
                            }

                            int num = 0;
                            if (f_info._array_data_type == data_type.TYPE_STRUCT)   // struct array
                            {
                                // Each struct element is printed recursively and wrapped as
                                // name[i]{ ... }. A null array makes foreach throw, and the catch
                                // below handles it.
                                foreach (var sobj in (System.Collections.IEnumerable)obj)
                                {
                                    Print(sobj, completedLine, compositionLine);
                                    if (0 < compositionLine.Count)
                                    {
                                        completedLine.Add(string.Format("{0}[{1}]{{ {2} }}", f_info._field.Name, num, string.Join(", ", compositionLine.ToArray())));
                                        compositionLine.Clear();
                                    }
                                    ++num;
                                }
                            }
                            else                                                    // primitive array
                            {
                                // All elements of one primitive array go onto a single line, for
                                // example "v[0](1), v[1](2)".
                                foreach (var tobj in (System.Collections.IEnumerable)obj)
                                {
                                    printPrimitiveArray(tobj, f_info, num, compositionLine);
                                    ++num;
                                }
                                // dump composition to completedLine.
                                completedLine.Add(string.Join(", ", compositionLine.ToArray()));
                                compositionLine.Clear();
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Logs type and field with the trimmed exception message, then clears pending
                    // fragments. This also drops earlier fields of this level that had not been
                    // flushed yet.
                    completedLine.Add(string.Format("print failed : {0}:{1}, ex:{2}", type.Name, f_info._field.Name, e.Message.Trim()));
                    compositionLine.Clear();
                }
            }
        }

        /// <summary>
        /// Entry point: runs the recursive Print with fresh lists, then flushes whatever the top
        /// level left pending as the final line.
        /// </summary>
        public static System.Collections.Generic.List<string> Print(object data)
        {
            var compositionLine = new System.Collections.Generic.List<string>();
            var completedLine   = new System.Collections.Generic.List<string>();

            Print(data, completedLine, compositionLine);
            // dump composition to completedLine.
            if (0 < compositionLine.Count)
            {
                completedLine.Add(string.Join(", ", compositionLine.ToArray()));
                compositionLine.Clear();
            }

            return completedLine;
        }

        public static object RawDeserializeEx(byte[] rawdatas, Type anytype)
        {
            // Returns null when the array is shorter than the type's marshaled size; a longer
            // array is read from its start only. For example, a type of marshaled size 8 with a
            // 6-byte array gives null.
            int rawsize = Marshal.SizeOf(anytype);
            if (rawsize > rawdatas.Length)
                return null;

            // Pinning keeps the array at a fixed address while PtrToStructure reads from the raw
            // pointer; the handle is released afterward.
            GCHandle handle = GCHandle.Alloc(rawdatas, GCHandleType.Pinned);
            IntPtr buffer   = handle.AddrOfPinnedObject();
            object data     = Marshal.PtrToStructure(buffer, anytype);

            handle.Free();
            return data;
        }

        public static byte[] RawSerializeEx(object anything)
        {
            int rawsize = Marshal.SizeOf(anything);
            // The buffer is exactly the marshaled size, so the result can be read back by
            // RawDeserializeEx with the same type.
            byte[] rawdatas = new byte[rawsize];
            GCHandle handle = GCHandle.Alloc(rawdatas, GCHandleType.Pinned);
            IntPtr buffer = handle.AddrOfPinnedObject();
            // fDeleteOld is false because the freshly allocated buffer holds no previous structure
            // to release.
            Marshal.StructureToPtr(anything, buffer, false);
            handle.Free();
            return rawdatas;
        }
    }
}

[System.Serializable]
public class PHUserData
{
    /// <summary>
    /// Nullable so that "not yet loaded" can be represented; the MemberNo getter casts it, so
    /// reading it before it is set throws InvalidOperationException.
    /// </summary>
    public Nullable<long> _memberNo = null;
    public string _memberMid = null;
    public string _displayName = null;
    public Texture2D _thumbnail = null;

    /// <summary>
    /// The photo URL is compared to this exactly; a match means there is no picture, and the stored
    /// revision is dropped.
    /// </summary>
    public static readonly string NOT_FOUND_IMAGE_URL = "http://images.example/404";

    public long MemberNo {
        get {
            return (long)_memberNo;
        }
        set {
            _memberNo = value;
        }
    }

    public Texture2D thumbnail {
        // The texture is created once at 51x51, but every read reloads bytes from the saved file
        // or the fallback image, so each access touches disk. LoadImage resizes the texture to the
        // loaded image.
        get {
            // if first access at this user.
            if (_thumbnail == null) {
                _thumbnail = new Texture2D(51, 51);
            }
            _thumbnail.LoadImage(LoadTextureFromRevision());
            return _thumbnail;
        }
    }

    string thumbnailKey {
        // Empty when _memberMid is null. Otherwise, for mid "abc" and number 42, the text
        // "thumbnail_abc42" is passed through CommonAction.ToBase64Enc. A null _memberNo
        // contributes nothing to the text.
        get {
            if (null == _memberMid) {
                return string.Empty;
            }
            string key = "thumbnail_" + _memberMid.ToString() + _memberNo.ToString();
            return CommonAction.ToBase64Enc(key, Encoding.Default);
        }
    }

    string revisionKey {
        // Same scheme as thumbnailKey with a "revision_" prefix; it is used as the PlayerPrefsX
        // key for the last downloaded revision.
        get {
            if (null == _memberMid) {
                return string.Empty;
            }
            string key = "revision_" + _memberMid.ToString() + _memberNo.ToString();
            return CommonAction.ToBase64Enc(key, Encoding.Default);
        }
    }

    string thumbnailPath {
        get {
            // The cached PNG lives under persistentDataPath, named by thumbnailKey.
            return Application.persistentDataPath + "/" + thumbnailKey;
        }
    }

    public string ToString()
    {
        return string.Format("_memberNo : [{0}], _memberMid : [{1}], _displayName : [{2}]", _memberNo, _memberMid, _displayName);
    }

    public System.Collections.IEnumerator DownloadProfile(HSPLine.HSPLineProfile profile)
    {
        _displayName = profile.GetDisplayName();
        _memberMid = profile.GetMid();
        _memberNo = profile.GetMemberNo();

        string thumbnail_url = profile.GetPhotoUrl(true);
        // With no picture, only the stored revision is removed; any previously saved file is left
        // in place.
        if (thumbnail_url == NOT_FOUND_IMAGE_URL) {
            if (PlayerPrefsX.HasKey(revisionKey)) {
                PlayerPrefsX.DeleteKey(revisionKey);
            }
        } else if (isOldRevision(thumbnail_url)) {
            // The using block disposes the request after ApplyThumbnail has copied its texture.
            using (WWW www = new WWW(thumbnail_url)) {
                yield return www;
                ApplyThumbnail(www);
            }
        }
    }

    public System.Collections.IEnumerator DownloadProfile(HSPProfile profile)
    {
        _displayName = profile.GetNickname();
        // The mid is set to an empty string rather than null, so the keys are non-empty and built
        // from the member number alone.
        _memberMid = string.Empty;
        _memberNo = profile.GetMemberNo();

        string thumbnail_url = profile.GetProfileImageURL(true);
        if (thumbnail_url == NOT_FOUND_IMAGE_URL) {
            if (PlayerPrefsX.HasKey(revisionKey)) {
                PlayerPrefsX.DeleteKey(revisionKey);
            }
        } else if (isOldRevision(thumbnail_url)) {
            using (WWW www = new WWW(thumbnail_url)) {
                yield return www;
                ApplyThumbnail(www);
            }
        }
    }

    private void ApplyThumbnail(WWW www) {
        Debug.Log(www.error);
        if (null == www.error) {
            byte[] texData = www.texture.EncodeToPNG();
            saveFile(texData);
            if (null == _thumbnail) {
                _thumbnail = new Texture2D(51,51);
            }
            _thumbnail.LoadImage(texData);
        }
    }

    private byte[] LoadTextureFromRevision() {
        // Any failure to open or read the cached file falls back to PNG bytes of Constants' dummy
        // face, or to a blank 51x51 texture when no Constants instance exists.
        try {
            using(FileStream fs = new FileStream(thumbnailPath, FileMode.Open, FileAccess.Read, FileShare.None)) {
                byte[] texData = new byte[fs.Length];
                fs.Read(texData, 0, System.Convert.ToInt32(fs.Length));
                fs.Close();

                return texData;
            }
        } catch (System.Exception) {
            return Constants.instance != null ? Constants.instance._dummyFriendFace.EncodeToPNG() : new Texture2D(51, 51).EncodeToPNG();
        }
    }

    /// <summary>
    /// Returns the value of the first "r" query parameter, for example "17" from
    /// "...?a=1&amp;r=17". A URL with no '?' or an "r" with no '=' throws inside, which is caught
    /// and gives an empty string; the value is not URL-decoded.
    /// </summary>
    private string parseRevision(string url) {
        try {
            string query = url.Split('?')[1];
            string[] data = query.Split('&');
            foreach (string pair in data) {
                string[] parameter = pair.Split('=');
                if (parameter[0].Equals("r")) {
                    return parameter[1];
                }
            }
            return string.Empty;
        } catch (System.Exception) {
            return string.Empty;
        }
    }

    /// <summary>
    /// True means a download is needed. With no revision in the URL, the stored revision is deleted
    /// and a download always happens. A revision equal to the stored one returns false. A different
    /// or first-seen revision is stored and returns true.
    /// </summary>
    private bool isOldRevision(string url) {
        string newRevision = parseRevision(url);
        if (string.Empty == newRevision) {
            if (PlayerPrefsX.HasKey(revisionKey)) {
                PlayerPrefsX.DeleteKey(revisionKey);
            }
            return true;
        }

        string prevRevision = PlayerPrefsX.GetString(revisionKey, string.Empty);
        if (prevRevision == newRevision) {
            return false;
        } else {
            PlayerPrefsX.SetString(revisionKey, newRevision);
            return true;
        }
    }

    /// <summary>
    /// Deletes any existing file and then writes the full PNG bytes to thumbnailPath.
    /// </summary>
    private void saveFile(byte[] data) {
        if (File.Exists(thumbnailPath)) {
            File.Delete(thumbnailPath);
        }
        using (FileStream fs = new FileStream(thumbnailPath, FileMode.Create, FileAccess.Write, FileShare.None)) {
            fs.Write(data, 0, data.Length);
        }
    }
}

/// <summary>
/// Shows this object only when the current language equals show_id; this is checked only on enable,
/// so a later language change has no effect until the next enable.
/// </summary>
public class ShowHideLocalization : MonoBehaviour {
    public StringTable.LangId show_id;
    public void OnEnable() {
        CommonAction.Show(transform, StringTable.instance.curLangId == show_id);
    }
}

/// <summary>
/// Outside play mode, Update reparses stringIdTextField every frame and refreshes, so edits in the
/// inspector preview immediately. In play mode Update does nothing, and an unknown name makes
/// Enum.Parse throw here.
/// </summary>
[ExecuteInEditMode]
public class GameMoneyTextHelper : SpriteTextHelper {
    public bool isCoco = false;

    private void Update() {
        if (Application.isPlaying == false) {
            stringId = (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), stringIdTextField);
            Refresh();
		}
    }

    /// <summary>
    /// isCoco selects the cash name instead of the money name; the result fills the {0} slot in
    /// Refresh.
    /// </summary>
    private string GetMoneyText() {
        if (isCoco) {
            return StringTable.instance.GetItem(StringTable.StringId.Common_GameCashName);
        } else {
            return StringTable.instance.GetItem(StringTable.StringId.Common_GameMoneyName);
        }
    }

    /// <summary>
    /// Clears lastObjs and returns early for the Null id. Otherwise the string template is
    /// formatted with the money name into every SpriteText child, including inactive ones. For
    /// example, "{0} x10" becomes the money name followed by " x10". A template with more
    /// placeholders than one throws a FormatException, which is caught and logged as a warning.
    /// </summary>
    public override void Refresh()
    {
        lastObjs = null;

        if(stringId == StringTable.StringId.Null) {
            return;
        }

        try {
            string text = StringTable.instance.GetItem(stringId);

            SpriteText[] components = gameObject.GetComponentsInChildren<SpriteText>(true);
            foreach(var component in components) {
                component.Text = string.Format(text, GetMoneyText());
            }
        }
        catch(System.Exception e) {
            Debug.LogWarning(e.ToString());
        }
    }
}
