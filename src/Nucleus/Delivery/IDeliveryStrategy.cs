using System.Collections.Generic;

namespace Nucleus.Delivery
{
    /// <summary>
    /// Стратегия доставки сообщений.
    /// </summary>
    /// <typeparam name="TPayload">Тип тела сообщения.</typeparam>
    public interface IDeliveryStrategy<TPayload>
    {
        /// <summary>
        /// Обрабатывает сообщение с подтверждением.
        /// </summary>
        /// <param name="taskId">Идентификатор задачи доставки.</param>
        /// <param name="deliveryQueue">Очередь задач отдоставку.</param>
        void Confirm(string taskId, Queue<DeliveryTask<TPayload>> deliveryQueue);
        
        /// <summary>
        /// Является стратегия гарантирующей или нет.
        /// </summary>
        bool IsGuaranteed { get; }
        
        /// <summary>
        /// Возвращает имя для логгирования или отображения настроек и прочей информации.
        /// </summary>
        string GetPresentationName();
    }
}
