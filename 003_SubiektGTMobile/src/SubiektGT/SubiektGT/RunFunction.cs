/*
 * Base for operations that can run against a live connection or offline. Run checks the shared
 * connection provider and passes the same arguments to the subclass's RunOnline or RunOffline.
 */
namespace SubiektGTMobile.AppCode
{
    using SGTM.AppCode;
    using System;
    using System.Data.SqlServerCe;

    public abstract class RunFunction
    {
        protected SubiektGTConnection gtConn;
        protected ConnProvider connProvider;

        protected abstract object RunOffline(Functions Functions, params object[] p);
        protected abstract object RunOnline(Functions Functions, params object[] p);
        protected RunFunction(SubiektGTConnection gtConn, ConnProvider connProvider)
        {
            this.gtConn = gtConn;
            this.connProvider = connProvider;
        }
        /// <summary>
        /// ServerException and SqlCeException from the online path reach the caller. Any other
        /// failure resets the connection with Disconnect then TryConnect, and the same request is
        /// answered offline instead.
        /// </summary>
        protected object Run(Functions Functions, params object[] parameters)
        {
            if (this.connProvider.IsConnected == ConnectionState.CONNECTED)
            {
                try
                {
                    return this.RunOnline(Functions, parameters);
                }
                catch (ServerException exception)
                {
                    throw exception;
                }
                catch (SqlCeException exception2)
                {
                    throw exception2;
                }
                catch (Exception)
                {
                    this.connProvider.Disconnect();
                    this.connProvider.TryConnect();
                    return this.RunOffline(Functions, parameters);
                }
            }
            return this.RunOffline(Functions, parameters);
        }
    }
}
