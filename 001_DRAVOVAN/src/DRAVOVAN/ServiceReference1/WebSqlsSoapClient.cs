namespace DRAVOVAN.ServiceReference1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class WebSqlsSoapClient : System.ServiceModel.ClientBase<WebSqlsSoap>, WebSqlsSoap {
        
        public WebSqlsSoapClient() {
        }
        
        public WebSqlsSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WebSqlsSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebSqlsSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebSqlsSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int BuidUPD(string strusername, string strpassword, System.Data.DataSet myds) {
            return base.Channel.BuidUPD(strusername, strpassword, myds);
        }
        
        public int BuidCT(string strusername, string strpassword, System.Data.DataSet myds) {
            return base.Channel.BuidCT(strusername, strpassword, myds);
        }
        
        public System.Data.DataSet BuildDS(string strusername, string strpassword, System.Data.DataSet myds) {
            return base.Channel.BuildDS(strusername, strpassword, myds);
        }
        
        public string Rman(string strusername, string strpassword, string strpn, System.Data.DataSet myds) {
            return base.Channel.Rman(strusername, strpassword, strpn, myds);
        }
        
        public string existpcno(string strusername, string strpassword, string strpn) {
            return base.Channel.existpcno(strusername, strpassword, strpn);
        }
        
        public string existXTPCH(string strusername, string strpassword, string strpn) {
            return base.Channel.existXTPCH(strusername, strpassword, strpn);
        }
        
        public void BuidXMLs(string strusername, string strpassword, string strpcno, int icounts, System.Data.DataSet myds) {
            base.Channel.BuidXMLs(strusername, strpassword, strpcno, icounts, myds);
        }
        
        public int AppendData(string strusername, string strpassword, System.Data.DataSet myds) {
            return base.Channel.AppendData(strusername, strpassword, myds);
        }
        
        public System.Data.DataSet SelectDs(string strusername, string strpassword, System.Data.DataSet myds) {
            return base.Channel.SelectDs(strusername, strpassword, myds);
        }
    }
}
