# Stand-in for the two servers RalmeLix asks, reached as the program's http proxy: the version
# server (validaversion.php, answered from versiones.txt beside this file) and the radio's token
# service (tokenliveradio.php, a live-stream address with a new random token each time).
# Usage: python3 stubs/servidor.py PORT
import os, secrets, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

TABLA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "versiones.txt")


def version(app, vers):
    # cada linea: app#version#codigo#titulo#contenido#direccion
    with open(TABLA, encoding="utf-8") as tabla:
        for linea in tabla:
            campos = linea.rstrip("\n").split("#")
            if campos[:2] == [app, vers]:
                return "#" + "#".join(campos[2:])
    return ""  # sin codigo: el programa continua


class Servidor(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if url.path == "/validaversion.php":
            query = parse_qs(url.query)
            respuesta = version(query.get("app", [""])[0], query.get("version", [""])[0])
        elif url.path == "/flumotion/player/tokenliveradio.php":
            respuesta = "http://directo.rtpa.example/radio/envivo.mp3?token=" + secrets.token_hex(16)
        else:
            self.send_error(404)
            return
        datos = respuesta.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Servidor).serve_forever()
