using System;
using System.Runtime.InteropServices;

namespace AxHTMLayout
{
    /// <summary>
    /// EngineEvent多路转播器
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxEngineEventMulticaster : HTMLayout._IEngineEvents
    {
        /// <summary>
        /// 父对象引用
        /// </summary>
        private AxEngine parent;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent">父对象</param>
        public AxEngineEventMulticaster(AxEngine parent)
        {
            // Every callback dereferences parent and sends it as the sender, so it must not be
            // null.
            this.parent = parent;
        }

        /// <summary>
        /// 文档解析完成
        /// </summary>
        public virtual void DocumentComplete()
        {
            //向外转播这个事件
            parent.RaiseOnDocumentComplete(parent, new EventArgs());
        }

        /// <summary>
        /// 文档加载完成
        /// </summary>
        public virtual void DocumentLoaded()
        {
            //向外转播这个事件
            parent.RaiseOnDocumentLoaded(parent, new EventArgs());
        }


        /// <summary>
        /// 数据加载完成
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="dataType">数据类型</param>
        /// <param name="status">状态</param>
        /// <param name="data">数据</param>
        /// <param name="dataSize">数据大小</param>
        public virtual void DataDelivered(String url, int dataType, int status, ref Byte data, int dataSize)
        {
            // The Byte is a value type, so the event arguments get a copy of data, not the
            // engine's reference.
            _IEngineEvents_DataDeliveredEvent e =
                new _IEngineEvents_DataDeliveredEvent(url, dataType, status, data, dataSize);
            //向外转播这个事件
            parent.RaiseOnDataDelivered(parent, e);
            // Handlers only change the copy held in e, so writing e.data back through the ref
            // parameter is what passes a replaced value to the engine. Without it, their changes
            // are lost.
            data = e.data;
        }
    }
}
