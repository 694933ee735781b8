/*
 * Describes one file in an update list by local name, server name, last-modified text and size.
 * Equality uses only Name and LastVer, so two entries for the same file and version match even
 * when ServerName or Size differ.
 */
using System;

namespace JalviNo.eShop.PosModel.PosInit
{
    /// <summary>
    /// 文件更新信息
    /// </summary>
    public class UpdateFile
    {
        /// <summary>
        /// 本地文件名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 服务器文件名
        /// </summary>
        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        /// <summary>
        /// 文件最后修改时间
        /// </summary>
        public string LastVer
        {
            get { return _lastver; }
            set { _lastver = value; }
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Each constant equals its property's name, so renaming a property without updating the
        /// matching constant makes the two disagree.
        /// </summary>
        public static readonly string ColName = "Name";
        public static readonly string ColServerName = "ServerName";
        public static readonly string ColLastVer = "LastVer";
        public static readonly string ColSize = "Size";

        #region 内部字段

        private String _name = String.Empty;
        private String _serverName = String.Empty;
        private String _lastver = String.Empty;
        private Int32 _size;

        #endregion 内部字段

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="obj">obj</param>
        /// <returns>Bool</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not an UpdateFile, including null, gives false. For example, Name
            // "x" with LastVer "1" equals another "x" with "1", whatever their Size.
            UpdateFile file = obj as UpdateFile;
            return file == null ? false : this.Name == file.Name && this.LastVer == file.LastVer;

        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
