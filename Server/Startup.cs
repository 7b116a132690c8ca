namespace Server {
  using EltaZo.Libraries.Data;
  using Helper;
  using Interfaces;
  using Microsoft.AspNetCore.Builder;
  using Microsoft.AspNetCore.Hosting;
  using Microsoft.AspNetCore.Http;
  using Microsoft.Extensions.DependencyInjection;
  using Microsoft.Extensions.Hosting;
  using Newtonsoft.Json;
  using Services;

  public class Startup {

    // This method gets called by the runtime. Use this method to add services to the container.
    public void ConfigureServices(IServiceCollection services) {
      services.AddSignalR()
        .AddNewtonsoftJsonProtocol(opts => {
          opts.PayloadSerializerSettings.TypeNameHandling = TypeNameHandling.Auto;
          opts.PayloadSerializerSettings.SerializationBinder = new DtoSerializationBinder();
        });
      services.AddSingleton<IEltaZoService, EltaZoService>();
    }

    // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
    public void Configure(IApplicationBuilder app, IWebHostEnvironment env) {
      if (env.IsDevelopment()) {
        app.UseDeveloperExceptionPage();
      }
      app.UseRouting();
      app.UseEndpoints(endpoints => {
        endpoints.MapGet("/", async context => { await context.Response.WriteAsync("EltaZo server is running."); });
        endpoints.MapHub<SignalRHub>("/api/v1/hubs/EltaZoServer");
      });
    }
  }
}
