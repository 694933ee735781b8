/*
 * Defines StoredFlag, the outcomes of a stored-value card payment, each tagged with a Description
 * text, plus extension methods that read those texts back. ToDescription finds the
 * DescriptionAttribute on the member named by the value and falls back to the name. ToDict walks
 * every StoredFlag value and pairs it with that text.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;

namespace JalviNo.eShop.PosModel.vip
{
    /// <summary>
    /// 消费步骤
    /// </summary>
    public enum StoredFlag
    {
        /// <summary>
        /// 未处理
        /// </summary>
        [Description("未处理")]
        None,

        /// <summary>
        /// 处理失败初始化
        /// </summary>
        [Description("处理失败")]
        Fail,

        /// <summary>
        /// 处理成功
        /// </summary>
        [Description("处理成功")]
        Succeed,
        /// <summary>
        /// 储值卡不存在或超出有效期
        /// </summary>
        [Description("储值卡不存在或超出有效期")]
        Found,

        /// <summary>
        /// 已达到限额(今日可用,本月可用)
        /// </summary>
        [Description("已达到限额(今日可用,本月可用) ")]
        LimitAmt,

        /// <summary>
        /// 达到消费次数
        /// </summary>
        [Description("已达到消费次数")]
        LimitCnt,

        /// <summary>
        /// 密码md5验证
        /// </summary>
        [Description("密码不正确")]
        PassFail,

        /// <summary>
        /// 是否学习模式
        /// </summary>
        [Description("当前是学习模式")]
        IsStudy,

        /// <summary>
        /// 已经存在的储值消费记录,是否重新支付
        /// </summary>
        [Description("当前单据已存在储值支付记录")]
        ExistsFlow,
        /// <summary>
        /// 储值消费余额不足
        /// </summary>
        [Description("储值卡余额不足")]
        InsufficientBalance,

        /// <summary>
        /// 取消此储值付款
        /// </summary>
        [Description("取消此储值付款")]
        IsCancel,
        /// <summary>
        /// 其他错误信息
        /// </summary>
        [Description("其他错误信息")]
        Error = 99999
    }

    public static class StoredSavException
    {
        /// <summary>
        /// Works on any enum. A value with no named member, e.g. (StoredFlag)42, makes GetMember
        /// return an empty array, so the result is ToString's "42".
        /// </summary>
        public static string ToDescription(this Enum enumeration)
        {
            Type type = enumeration.GetType();
            System.Reflection.MemberInfo[] memInfo = type.GetMember(enumeration.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                // Only the first DescriptionAttribute is used, and inherited attributes are not
                // searched.
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }
            return enumeration.ToString();
        }

        /// <summary>
        /// The receiver is used only for its type, so any StoredFlag yields the same dictionary of
        /// all twelve members.
        /// </summary>
        public static Dictionary<StoredFlag, string> ToDict(this StoredFlag enumeration)
        {
            Dictionary<StoredFlag, string> dict = new Dictionary<StoredFlag, string>();
            var type = enumeration.GetType();
            Array alist = type.GetEnumValues();
            for (int i = 0; i < alist.Length; i++)
            {
                // Unboxing as Int32 matches StoredFlag's default int base type. Error arrives as
                // 99999 and parses back to Error.
                int value = (Int32)alist.GetValue(i);
                StoredFlag e = (StoredFlag)Enum.Parse(type, value.ToString());
                string desc = e.ToDescription();
                // Add throws on a duplicate key, but all StoredFlag members have distinct numbers
                // (0 to 10 and 99999), so each key is added once.
                dict.Add(e, desc);
            }
            return dict;
        }
    }
}
