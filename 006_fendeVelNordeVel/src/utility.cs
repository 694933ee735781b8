/*
 * Two identical static classes, one in each namespace, pass their three arguments unchanged to
 * CoreFactory.GetValidateData and return its result, so code written against either namespace runs
 * the same conversion.
 */
using System;
using fendeVel.Infrastructure;

// MivinorCommon.utility / HezCommon.utility 的 GetValidateData 即 009 的 CoreFactory.GetValidateData（同一签名），此处转接.
namespace MivinorCommon
{
    public static class utility
    {
        public static object GetValidateData(TypeCode ptTypeCode, object objValue, object defaultValue)
        {
            return CoreFactory.GetValidateData(ptTypeCode, objValue, defaultValue);
        }
    }
}

namespace HezCommon
{
    public static class utility
    {
        public static object GetValidateData(TypeCode ptTypeCode, object objValue, object defaultValue)
        {
            return CoreFactory.GetValidateData(ptTypeCode, objValue, defaultValue);
        }
    }
}
