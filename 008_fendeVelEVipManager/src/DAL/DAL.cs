namespace fendeVel.EVipManager.DAL
{
    // 数据访问已移至后台 Web API（RetailGlobal.ServerBll），本命名空间不再有类
}
