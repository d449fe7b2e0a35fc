#pragma warning disable 1591

namespace CalleVo.Sms.CalleVoSmsWS {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class CalleVoSMSWebServiceSoapClient : System.ServiceModel.ClientBase<CalleVoSMSWebServiceSoap>, CalleVoSMSWebServiceSoap {

        public CalleVoSMSWebServiceSoapClient() {
        }

        public CalleVoSMSWebServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public CalleVoSMSWebServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public CalleVoSMSWebServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CalleVoSMSWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetNextInboundMessages(bool encrypt, string accountID, string password) {
            return base.Channel.GetNextInboundMessages(encrypt, accountID, password);
        }
        public string AckMessages(bool encrypt, string accountID, string password, int[] messageID) {
            return base.Channel.AckMessages(encrypt, accountID, password, messageID);
        }
        public string SendMessages(bool encrypt, string accountID, string password, string[] sourceTag, string[] sourceAddress, int[] deliveryReceipt, int[] productMessageID, string[] destination, string[] message) {
            return base.Channel.SendMessages(encrypt, accountID, password, sourceTag, sourceAddress, deliveryReceipt, productMessageID, destination, message);
        }
        public string GetMessageStatus(bool encrypt, string accountID, string password, int[] messageID) {
            return base.Channel.GetMessageStatus(encrypt, accountID, password, messageID);
        }
        public string RegisterForInbound(bool encrypt, string accountID, string password, string[] address) {
            return base.Channel.RegisterForInbound(encrypt, accountID, password, address);
        }
        public string UnregisterInboundAddress(bool encrypt, string accountID, string password, string[] address) {
            return base.Channel.UnregisterInboundAddress(encrypt, accountID, password, address);
        }
        public string ResetInboundCallbacks(bool encrypt, string accountID, string password) {
            return base.Channel.ResetInboundCallbacks(encrypt, accountID, password);
        }
        public string GetURLStatus(bool encrypt, string accountID, string password, string address) {
            return base.Channel.GetURLStatus(encrypt, accountID, password, address);
        }
    }
}

#pragma warning restore 1591
