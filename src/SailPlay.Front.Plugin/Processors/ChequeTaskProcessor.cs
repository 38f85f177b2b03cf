using System;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Devices;
using Resto.Front.Api;
using Resto.Front.Api.UI;
using Plugin.Sdk.Attributes;

namespace Plugin.App.Processors
{
    /// <summary>
    /// Обработчик задач на отпечатывание и отмену чеков.
    /// </summary>
    [Precreation()]
    public sealed class ChequeTaskProcessor : MarshalByRefObject, IChequeTaskProcessor
    {
        /// <summary>
        /// Данное свойство должно возвращать true, когда плагин перехватывает чеки.
        /// </summary>
        public bool IsPrimary
        {
            // Always false: this processor does not intercept cheques.
            get { return false; }
        }

        /// <summary>
        /// Returning null gives the remoting proxy an infinite lease, so the object is not
        /// collected while the host still calls it across the domain boundary.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// The session, cash-in, cash-out and report hooks are empty, so these events pass through
        /// with no effect.
        /// </summary>
        public void BeforeOpenSession(ICashRegisterInfo device, IUser authUser, IViewManager viewManager)
        {
        }

        public void AfterOpenSession(ICashRegisterInfo device, PostResult result, IViewManager viewManager)
        {
        }

        public void BeforePayIn(ICashRegisterInfo device, decimal sumToPayIn, bool isCloseSession, IUser cashier, IViewManager viewManager)
        {
        }

        /// <summary>
        /// sumToPayOut is passed by ref but left unchanged, so the requested amount goes through as
        /// is.
        /// </summary>
        public void BeforePayOut(ICashRegisterInfo device, decimal availableSum, ref decimal sumToPayOut, bool isCloseSession, IUser cashier, IViewManager viewManager)
        {
        }

        public void AfterPayIn(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager)
        {
        }

        public void AfterPayOut(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager)
        {
        }

        public void AfterXReport(ICashRegisterInfo device, PostResult result, IViewManager viewManager)
        {
        }

        public void AfterZReport(ICashRegisterInfo device, PostResult result, IUser authUser, IViewManager viewManager)
        {
        }

        public void BeforeXReport(ICashRegisterInfo device, IUser authUser, IViewManager viewManager)
        {
        }

        public void BeforeZReport(ICashRegisterInfo device, decimal cashRest, IUser authUser, IViewManager viewManager)
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Обработки события печати чека и отмены чека
        /// </summary>
        /// <param name="chequeTask">Описание задачи на печать чека или его отмену</param>
        /// <param name="device">Устройство печати чеков</param>
        /// <param name="viewManager">Менеджер окон, может использоваться для отображения модального окна.</param>
        /// <returns>Результат обработки команды могут ли другие процессоры обрабатывать эту же команду</returns>
        public BeforeDoChequeActionResult BeforeDoChequeAction(ChequeTask chequeTask, ICashRegisterInfo device, CashRegisterChequeExtensions chequeExtensions, IViewManager viewManager)
        {
            // No properties are set, so every field of the result keeps its default value.
            return new BeforeDoChequeActionResult()
            {
            };
        }

        /// <summary>
        /// Обработка события получения задачи на возврат
        /// </summary>
        /// <param name="correctionTask">Описание задачи корректировки ФД 1.1, операция Возврат</param>
        /// <param name="device">Устройство печати чеков</param>
        /// <param name="viewManager">Менеджер окон, может использоваться для отображения модального окна.</param>
        /// <returns>Результат обработки команды могут ли другие процессоры обрабатывать эту же команду</returns>
        public BeforeDoChequeActionResult BeforeDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, ICashRegisterInfo device, IViewManager viewManager)
        {
            // Correction tasks get the same default result as cheque tasks.
            return new BeforeDoChequeActionResult()
            {
            };
        }

        /// <summary>
        /// The after-hooks are empty; the result and the operation service are not used.
        /// </summary>
        public void AfterDoChequeAction(ChequeTask chequeTask, PostResult result, ICashRegisterInfo device, IOperationService operationService,
            IViewManager viewManager)
        {
        }

        public void AfterDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, PostResult result, ICashRegisterInfo device, IOperationService operationService,
            IViewManager viewManager)
        {
        }
    }
}
