using System.Collections.Generic;
using System.Threading;

namespace Nucleus.Delivery
{
    /// <summary>
    /// Позволяет гарантировать доставку сообщений с обратным подтверждением от сервера. Существует
    /// три варианта подтверждений:
    /// — автоматический, ожидает подтверждения в порядке доставки.
    /// — одиночный, ожидает подтверждения только по сообщению с требуемым идентификатором, причем
    /// ожидание подтверждения другого сообщения не приведет к ошибке, а подтверждение о доставке
    /// будет будить здесь {@link TaskWaitObject}.
    /// — пакетный, в отправляемом пакете указываются подтверждения о доставке всех сообщений,
    /// идентификаторы которых перечислены. Рекомендуется использовать количество сообщений не более
    /// 100 в одном пакете. Подтверждения доставки по сообщениям не в полном множестве сообщений
    /// вызовут пробуждения здесь ожидающих вызывающих потоков уведомлением об ошибке доставки.
    /// 
    /// @param <TPayload> Тип тела сообщения.
    /// </summary>
    public interface IDeliveryManager<TPayload>
    {
        /// <summary>
        /// Возвращает текущую стратегию доставки. Данная стратегия используется для всех сообщений.
        /// </summary>
        IDeliveryStrategy<TPayload> DeliveryStrategy { get; }
        
        /// <summary>
        /// Создает новую задачу доставки с определением типа стратегии из свойства сообщения <see
        /// cref="Message{TPayload}.DeliveryStrategy">MessageHeaders.DeliveryStrategy</see>. Если
        /// свойство не определено, то используется стратегия из <code>FowsClientConfig</code>.
        ///
        /// @param message сообщение, для которого создается задача доставки
        /// @return новая задача доставки для сформированного по полученному сообщения
        /// </summary>
        DeliveryTask<TPayload> CreateTask(Message<TPayload> message, CancellationToken cancellationToken);
        
        /// <summary>
        /// Подтверждает доставку сообщения.
        /// </summary>
        void ConfirmDelivery(string taskId);
        
        /// <summary>
        /// Отменяет все невыполненные задачи доставки.
        /// </summary>
        void CancelAll();
        
        /// <summary>
        /// Возвращает последнюю созданную задачу доставки.
        /// </summary>
        DeliveryTask<TPayload> LastTask { get; }

        /// <summary>
        /// Возвращает неподтвержденные задачи доставки.
        /// </summary>
        List<DeliveryTask<TPayload>> GetUndelivered();
    }
}
