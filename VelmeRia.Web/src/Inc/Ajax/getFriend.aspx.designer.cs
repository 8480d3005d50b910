namespace VelmeRia.Web.Inc.Ajax {
    
    
    public partial class getFriend {
    }
}
