using System;

namespace CalleVo.Sms.CalleVoSmsWS
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.smsgateway.example/CalleVoSMSWebService/", ConfigurationName = "CalleVoSmsWS.CalleVoSMSWebServiceSoap")]
    internal interface CalleVoSMSWebServiceSoap
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.smsgateway.example/CalleVoSMSWebService/GetNextInboundMessages", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string GetNextInboundMessages(bool encrypt, string accountID, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.smsgateway.example/CalleVoSMSWebService/AckMessages", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string AckMessages(bool encrypt, string accountID, string password, int[] messageID);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.smsgateway.example/CalleVoSMSWebService/SendMessages", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string SendMessages(bool encrypt, string accountID, string password, string[] sourceTag, string[] sourceAddress, int[] deliveryReceipt, int[] productMessageID, string[] destination, string[] message);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.smsgateway.example/CalleVoSMSWebService/GetMessageStatus", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string GetMessageStatus(bool encrypt, string accountID, string password, int[] messageID);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.smsgateway.example/CalleVoSMSWebService/RegisterForInbound", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string RegisterForInbound(bool encrypt, string accountID, string password, string[] address);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.smsgateway.example/CalleVoSMSWebService/UnregisterInboundAddress", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string UnregisterInboundAddress(bool encrypt, string accountID, string password, string[] address);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.smsgateway.example/CalleVoSMSWebService/ResetInboundCallbacks", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string ResetInboundCallbacks(bool encrypt, string accountID, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.smsgateway.example/CalleVoSMSWebService/GetURLStatus", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string GetURLStatus(bool encrypt, string accountID, string password, string address);
    }
}
