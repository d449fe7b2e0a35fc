// Stand-in for the real SMS gateway, which can't be had here. It hosts CalleVo.Sms's SOAP contract
// in memory (see Gateway.cs), and POST /inbound stands in for a phone sending to the account.
// Start: dotnet run --project stubs/CalleVoSmsGateway -- --urls http://127.0.0.1:5080
using CalleVo.Sms.CalleVoSmsWS;
using CalleVoSmsGateway;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSoapCore();
builder.Services.AddSingleton<Gateway>();
builder.Services.AddSingleton<CalleVoSMSWebServiceSoap>(services => services.GetRequiredService<Gateway>());

var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<CalleVoSMSWebServiceSoap>("/CalleVoSMSWebService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.MapPost("/inbound", async (HttpRequest request, Gateway gateway) =>
{
  var form = await request.ReadFormAsync();
  return gateway.Queue(form["source"], form["destination"], 0, false, form["text"]);
});
app.Run();
