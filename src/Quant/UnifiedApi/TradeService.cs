using Quant.Core;
using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;

namespace Quant.UnifiedApi
{
    /// <summary>
    /// 交易相关
    /// </summary>
    public class TradeService
    {
        /// <summary>
        /// 处理交易类请求;
        /// 本API为标准Http短连接API接口;客户端调用SendRequest函数提交请求数据,调用GetAnswer函数获取请求结
        /// 果;SendRequest函数与GetAnswer函数不需要成对连续使用,根据实际业务需求灵活使用.每个进程最多和61个
        /// 前置机建立连接,总连接不能超过128个;Unix下不支持多线程。
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="funcID">功能号,如:‘119010’</param>
        /// <param name="parameter">请求发送参数;如果请求参数有中文参数,需要按照GB2312编码,不能采用UTF8编码</param>
        /// <param name="retMsg">返回数据</param>
        /// <param name="msgSize">返回数据长度</param>
        /// <returns>大于等于0成功；-1或者-2失败</returns>
        [HandleProcessCorruptedStateExceptions]    // 用此属性来捕获内存访问堆栈破坏异常
        [SecurityCritical]
        public static int DoTrade(IntPtr handle, string funcID, string parameter, StringBuilder retMsg, int msgSize, string loginOrgid = "", string loginAccount = "")
        {
            try
            {
                // loginOrgid and loginAccount default to empty strings and are always forwarded,
                // so the native side receives empty values rather than null when the caller leaves
                // them out.
                return GlobalApi.DoTrade(handle, funcID, parameter, retMsg, msgSize, loginOrgid, loginAccount);
            }
            catch (AccessViolationException ex1)
            {
                // Without HandleProcessCorruptedStateExceptions on this method, .NET 4.0 would not
                // deliver an access violation raised in the native library to this catch and the
                // process would end. Here it is logged and reported as -2, so callers can tell
                // native memory corruption from an ordinary failure.
                LogHelper.Error($"Stock_DoTrade AccessViolationException", ex1);
                return -2;
            }
            catch (Exception ex)
            {
                LogHelper.Error($"Stock_DoTrade exception", ex);
            }
            // Reached only after a managed exception has been logged. Callers get -1, which
            // matches the documented failure range of -1 or -2.
            return -1;
        }

        /// <summary>
        /// 功能：处理交易类请求，新一代交易的请求处理函数；传入固定字段和业务字段，固定字段要求长度必须为12
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="funcID"></param>
        /// <param name="fixedParameter">固定参数，第一位为账户类型，接下来11位为账户号</param>
        /// <param name="parameter">请求发送参数;如果请求参数有中文参数,需要按照GB2312编码,不能采用UTF8编码</param>
        /// <param name="retMsg">返回数据</param>
        /// <param name="msgSize">返回数据长度</param>
        /// <returns>大于等于0成功；-1或者-2失败</returns>
        [HandleProcessCorruptedStateExceptions]    // 用此属性来捕获内存访问堆栈破坏异常
        [SecurityCritical]
        public static int DoTradeWithFixedParameter(IntPtr handle, string funcID, string fixedParameter, string parameter, StringBuilder retMsg, int msgSize)
        {
            try
            {
                // fixedParameter is forwarded without a length check. The native side expects
                // exactly 12 characters: one for the account type followed by an 11-character
                // account number.
                return GlobalApi.DoTradeWithFixedParameter(handle, funcID, fixedParameter, parameter, retMsg, msgSize);
            }
            catch (AccessViolationException ex1)
            {
                // As in DoTrade, an access violation from native code is mapped to -2 and every
                // other exception to -1, so both trade entry points share one return convention.
                LogHelper.Error($"Stock_DoTradeWithFixedParameter AccessViolationException", ex1);
                return -2;
            }
            catch (Exception ex)
            {
                LogHelper.Error($"Stock_DoTradeWithFixedParameter exception", ex);
            }
            return -1;
        }

        /// <summary>
        /// 描述:
        /// 只连接主集中平台，不连接前置；不登录，不能处理其它请求;
        /// </summary>
        /// <param name="errorMsg">如果连接不成功，返回服务器的出错信息；用来在UI上提示用户出错原因</param>
        /// <param name="msgSize">errorMsg分配的内存大小</param>
        /// <param name="address">主集中平台地址</param>
        /// <param name="port">port主集中平台的端队号</param>
        /// <param name="username">主集中平台的任务名</param>
        /// <param name="secret">主集中平台的秘钥</param>
        /// <param name="timeout">timeout连接超时时间,可传0，表示永不超时</param>
        /// <returns>0连成功,其余不成功,发生错误时msg会返回错误信息</returns>
        [HandleProcessCorruptedStateExceptions]    // 用此属性来捕获内存访问堆栈破坏异常
        [SecurityCritical]
        public static int ConnectGateway(StringBuilder errorMsg, int msgSize, string address, int port, string username, string secret, int timeout = 60)
        {
            try
            {
                // This method has no separate AccessViolationException branch. Any exception,
                // including a corrupted-state one the attribute lets through, is logged and
                // returned as -1.
                return GlobalApi.ConnectGateway(errorMsg, msgSize, address, port, username, secret, timeout);
            }
            catch (Exception ex)
            {
                LogHelper.Error($"Stock_ConnectGateway exception", ex);
            }
            return -1;
        }

        /// <summary>
        /// 建立交易连接(长连接);
        /// 此接口会先连接主集中平台,再连接与主集中平台最匹配的前置机,如果连接主集中平台或者前置机失败将尝试连接下一个主集中平台或者前置
        /// 一般不需要轮询,如果连接出现异常将会返回离当前前置路由距离最近的前置IP和Port(暂不组件实现)
        /// </summary>
        /// <param name="handle">连接句柄；后续的登录、报盘等请求需要此句柄</param>
        /// <param name="errorMsg">如果连接不成功，返回服务器的出错信息；用来在UI上提示用户出错原因</param>
        /// <param name="msgSize">errorMsg分配的内存大小；返回0时，可传入0值，只要errorMsg指针分配了内存空间即可；如果传入0值，SDK会自己根据返回的错误信息计算大小</param>
        /// <param name="address">主集中平台地址</param>
        /// <param name="port">主集中平台的端口号</param>
        /// <param name="username">给主集中平台提供的任务名</param>
        /// <param name="secret">给主集中平台提供的秘钥</param>
        /// <param name="requestQueue">请求队列名</param>
        /// <param name="answerQueue">发送队列名</param>
        /// <param name="protocal">主集中平台向前置推送行情的协议类型 0代表TCP正向请求连接，1代表UDP反向请求连接, 3为TCP反向请求连接, 4为UDP反向请求连接(正反向是相对前置机而言) </param>
        /// <param name="timeout">连接超时时间,可传0，表示永不超时</param>
        /// <param name="proxy">代理服务器地址;使用代理服务器进行网关认证或者连接时需要提供该参数;本参数需通过调用字典查询组件的服务代理查询;
        /// target参数填company表示请求本地的服务代理;填center表示请求trade-center所在IP的服务代理;填格式为：IP,
        /// port表示请求直接指定的服务代理</param>
        /// <param name="useSsl">是否启用SSL， 0表示关闭， 1表示开启；当前 版本下必须为0</param>
        /// <returns>0连接成功,不成功,发生错误时error会返回错误信息,并给出建议IP和端口</returns>
        [HandleProcessCorruptedStateExceptions]    // 用此属性来捕获内存访问堆栈破坏异常
        [SecurityCritical]
        public static int ConnectServer(ref IntPtr handle, StringBuilder errorMsg, int msgSize, string address, int port, string username, string secret, string requestQueue = "req_zb", string answerQueue = "ans_zb", int protocal = 0, int timeout = 60, string proxy = "", int useSsl = 0)
        {
            try
            {
                // handle is passed by ref so the native call can fill it. The caller must keep it
                // for Login, LoginByToken, DoTrade and DisconnectServer. If an exception is
                // caught, handle keeps whatever value it had before the call.
                return GlobalApi.ConnectServer(ref handle,
                errorMsg, msgSize, address, port, username, secret, requestQueue, answerQueue, protocal, timeout, proxy, useSsl);
            }
            catch (Exception ex)
            {
                LogHelper.Error($"Stock_ConnectServer exception", ex);
            }
            return -1;
        }

        /// <summary>
        /// 断开交易连接;
        /// 当freemen为false时，只是断开网络连接，AnswerHandle等信息还保存，方便再次登录连接
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="freeMem">是否释放内存</param>
        [HandleProcessCorruptedStateExceptions]    // 用此属性来捕获内存访问堆栈破坏异常
        [SecurityCritical]
        public static void DisconnectServer(IntPtr handle, bool freeMem = true)
        {
            // A zero handle means no connection was set up, so the native call is skipped and
            // nothing is logged. The method returns no status, so failures show up only in the
            // log.
            if (handle != IntPtr.Zero)
            {
                try
                {
                    // With freeMem false, only the network link is closed and the native state
                    // stays, so the same handle can be reused to log in again. With true, the
                    // handle should not be used afterwards.
                    GlobalApi.DisconnectServer(handle, freeMem);
                }
                catch (Exception ex)
                {
                    LogHelper.Error($"Stock_DisconnectServer exception", ex);
                }
            }
        }

        /// <summary>
        /// 功能：发送登陆请求
        /// 传入参数：loginOrgid，loginType，loginAccout，loginPwd，loginNetaddr这五个登陆参数
        /// operateOrgid和operway默认值为零，如果有数据就传入相应的参数
        /// </summary>
        /// <param name="handle">连接句柄</param>
        /// <param name="loginOrgid">投资者登陆方式：1:资金账号;2:股东账号;3:银行转帐帐号;4:客户代码；5:证券账户（营业部代码+证券账号，考虑以后期货增加资金账号登陆）</param>
        /// <param name="loginType">登陆网络:[0-无效] [1-通讯] [2-移动] [3-铁通] [4-电信]</param>
        /// <param name="loginAccount">投资者帐号</param>
        /// <param name="loginPassword">投资者密码	</param>
        /// <param name="loginNetaddr">登陆网络:[0-无效] [1-通讯] [2-移动] [3-铁通] [4-电信]</param>
        /// <param name="retMsg">登陆响应</param>
        /// <param name="msgSize">返回数据大小</param>
        /// <param name="operateOrgid">营业部编号；可选</param>
        /// <param name="operway">委托方式：[0-无效] [1-柜台委托] [2-电话委托] [3-语音委托] [4-自助委托] [5-网上委托] [6-外围委托]  [7-短信委托] [8-手机WAP委托] [9-手机Client委托] [a-第三方委托] [c-别名密码验证] [d-CA登录验证] 可选；</param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]    // 用此属性来捕获内存访问堆栈破坏异常
        [SecurityCritical]
        public static int Login(IntPtr handle, string loginOrgid, string loginType, string loginAccount, string loginPassword, string loginNetaddr, StringBuilder retMsg, int msgSize, string operateOrgid = "", string operway = "")
        {
            // Starts at -1 so that a caught exception returns the same failure code as DoTrade.
            // Any value the native login returns is passed through unchanged.
            int ret = -1;
            try
            {
                // The password travels as a managed string straight to the native call. Nothing
                // here clears or copies it.
                ret = GlobalApi.LoginSFJY(handle,
                loginOrgid, loginType, loginAccount, loginPassword, loginNetaddr,
                retMsg, msgSize, operateOrgid, operway);
            }
            catch (Exception ex)
            {
                LogHelper.Error($"Stock_LoginSFJY exception", ex);
            }
            return ret;
        }

        /// <summary>
        /// 发送动态密码登陆请求;
        /// 传入参数：loginOrgid，loginType，loginAccout，loginPwd，dynamicPwd，tokenKind，loginNetaddr这七个登陆参数
        /// operateOrgid和operway默认值为零，如果有数据就传入相应的参数
        /// </summary>
        /// <param name="handle">连接句柄</param>
        /// <param name="loginOrgid">投资者登陆方式：1:资金账号;2:股东账号;3:银行转帐帐号;4:客户代码；5:证券账户（营业部代码+证券账号，考虑以后期货增加资金账号登陆）</param>
        /// <param name="loginType">登陆网络:[0-无效] [1-通讯] [2-移动] [3-铁通] [4-电信]</param>
        /// <param name="loginAccount">投资者帐号</param>
        /// <param name="loginPassword">投资者密码</param>
        /// <param name="dynamicpwd">动态密码</param>
        /// <param name="tokenkind">动态密码类型</param>
        /// <param name="loginNetaddr">登陆网络:[0-无效] [1-通讯] [2-移动] [3-铁通] [4-电信]</param>
        /// <param name="retMsg">登陆响应</param>
        /// <param name="msgSize">返回数据大小</param>
        /// <param name="operateOrgid">营业部编号；可选</param>
        /// <param name="operway">委托方式：[0-无效] [1-柜台委托] [2-电话委托] [3-语音委托] [4-自助委托] [5-网上委托] [6-外围委托]  [7-短信委托] [8-手机WAP委托] [9-手机Client委托] [a-第三方委托] [c-别名密码验证] [d-CA登录验证] 可选；</param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]    // 用此属性来捕获内存访问堆栈破坏异常
        [SecurityCritical]
        public static int LoginByToken(IntPtr handle, string loginOrgid, string loginType, string loginAccount, string loginPassword, string dynamicpwd, string tokenkind, string loginNetaddr, StringBuilder retMsg, int msgSize, string operateOrgid = "", string operway = "")
        {
            // Same rule as Login: -1 is returned only when the native call throws. Otherwise the
            // native result is returned as is.
            int ret = -1;
            try
            {
                // Takes the same arguments as LoginSFJY plus dynamicpwd and tokenkind, which are
                // passed in that order before loginNetaddr. Swapping them would send the token in
                // the wrong field.
                ret = GlobalApi.LoginSFJYByToken(handle,
                loginOrgid, loginType, loginAccount, loginPassword, dynamicpwd, tokenkind, loginNetaddr,
                retMsg, msgSize, operateOrgid, operway);
            }
            catch (Exception ex)
            {
                LogHelper.Error($"Stock_LoginSFJYByToken exception", ex);
            }
            return ret;
        }
    }
}
