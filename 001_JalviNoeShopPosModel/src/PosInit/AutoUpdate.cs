using System;
using System.Collections.Generic;

namespace JalviNo.eShop.PosModel.PosInit
{
    /// <summary>
    /// 自动更新POS类
    /// </summary>
    public class AutoUpdate
    {
        /// <summary>
        /// 版本号
        /// </summary>
        public Int32 Version { get; set; } = default(Int32);

        /// <summary>
        /// 服务端文件列表
        /// </summary>
        public List<UpdateFile> FileLists { get; set; } = default(List<UpdateFile>);
    }
}
